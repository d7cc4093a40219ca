/*
 * Adds a nullable Bronnen list to the shared response status fields.
 */
namespace Landarel.Dto.Messages
{
    public class BronResponseMessage : ResponseMessage
    {
        public ICollection<BronDto>? Bronnen { get; set; }
    }
}
