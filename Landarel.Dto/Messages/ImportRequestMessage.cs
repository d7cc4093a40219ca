/*
 * Carries a Ref string, empty by default, and a Doorvoeren flag.
 */
namespace Landarel.Dto.Messages
{
    public class ImportRequestMessage : RequestMessage
    {
        public string Ref { get; set; } = string.Empty;
        public bool Doorvoeren { get; set; }
    }
}
