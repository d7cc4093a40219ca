/*
 * Adds a nullable Contracten list to the shared response status fields.
 */
namespace Landarel.Dto.Messages
{
    public class ContractResponseMessage : ResponseMessage
    {
        public ICollection<ContractDto>? Contracten { get; set; }
    }
}
