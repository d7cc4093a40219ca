/*
 * Adds a nullable Abonnementen list to the shared response status fields.
 */
namespace Landarel.Dto.Messages
{
    public class AbonnementResponseMessage : ResponseMessage
    {
        public ICollection<AbonnementDto>? Abonnementen { get; set; }
    }
}
