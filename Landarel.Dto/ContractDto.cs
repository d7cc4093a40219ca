/*
 * Holds only an integer Id, carried by ContractRequestMessage and ContractResponseMessage.
 */
namespace Landarel.Dto
{
    public class ContractDto
    {
        public int Id { get; set; }
    }
}
