/*
 * Carries nullable Contract, Bedrijf and Medewerker payloads, each null until the sender sets it.
 */
namespace Landarel.Dto.Messages
{
    public class ContractRequestMessage : RequestMessage
    {
        public ContractDto? Contract { get; set; }
        public BedrijfDto? Bedrijf { get; set; }
        public MedewerkerDto? Medewerker { get; set; }
    }
}
