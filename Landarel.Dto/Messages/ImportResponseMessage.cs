/*
 * Adds a nullable Ref and a Wijzigingslijst of the nested Wijziging, which declares no members.
 */
namespace Landarel.Dto.Messages
{
    public class ImportResponseMessage : ResponseMessage
    {
        public string? Ref { get; set; }
        public ICollection<Wijziging>? Wijzigingslijst { get; set; }

        public class Wijziging
        {
        }
    }
}
