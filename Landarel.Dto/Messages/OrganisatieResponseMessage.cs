/*
 * Adds nullable Bedrijven and Medewerkers lists and one nullable Autorisatiematrix to the response
 * status fields.
 */
namespace Landarel.Dto.Messages
{
    public class OrganisatieResponseMessage : ResponseMessage
    {
        public ICollection<BedrijfDto>? Bedrijven { get; set; }
        public ICollection<MedewerkerDto>? Medewerkers { get; set; }
        public AutorisatieMatrixDto? Autorisatiematrix { get; set; }
    }
}
