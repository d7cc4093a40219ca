/*
 * Adds nullable ObjectTypes and AuditTrail lists to the shared response status fields.
 */
namespace Landarel.Dto.Messages
{
    public class AuditTrailResponseMessage : ResponseMessage
    {
        public ICollection<string>? ObjectTypes { get; set; }
        public ICollection<AuditRecordDto>? AuditTrail { get; set; }
    }
}
