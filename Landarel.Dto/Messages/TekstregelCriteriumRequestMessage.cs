/*
 * Carries one optional TekstregelCriteriumDto as Criterium, null unless set.
 */
namespace Landarel.Dto.Messages
{
    public class TekstregelCriteriumRequestMessage : RequestMessage
    {
        public TekstregelCriteriumDto? Criterium { get; set; }
    }
}
