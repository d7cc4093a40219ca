/*
 * Carries ObjectTypen and ObjectId, both starting empty, plus the nullable dates Van and Tm.
 */
namespace Landarel.Dto.Messages
{
    public class AuditTrailRequestMessage : RequestMessage
    {
        public List<string> ObjectTypen { get; set; } = new List<string>();
        public string ObjectId { get; set; } = string.Empty;
        public DateTime? Van { get; set; }
        public DateTime? Tm { get; set; }
    }
}
