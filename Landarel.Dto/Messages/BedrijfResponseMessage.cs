/*
 * Adds a nullable Bedrijven list to the shared response status fields.
 */
namespace Landarel.Dto.Messages
{
    public class BedrijfResponseMessage : ResponseMessage
    {
        public ICollection<BedrijfDto>? Bedrijven { get; set; }
    }
}
