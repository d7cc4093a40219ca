/*
 * Adds a nullable Resultaten list to the shared response status fields.
 */
namespace Landarel.Dto.Messages
{
    public class GapAnalyseResponseMessage : ResponseMessage
    {
        public ICollection<GapAnalyseResultaatDto>? Resultaten { get; set; }
    }
}
