/*
 * Adds a nullable Criteria list to the shared response status fields.
 */
namespace Landarel.Dto.Messages
{
    public class TekstregelCriteriumResponseMessage : ResponseMessage
    {
        public ICollection<TekstregelCriteriumDto>? Criteria { get; set; }
    }
}
