/*
 * Declares no members; AuditTrailResponseMessage lists these as its AuditTrail entries.
 */
namespace Landarel.Dto
{
    public class AuditRecordDto
    {
    }
}
