/*
 * Holds only an integer Id, carried by the TekstregelCriterium messages.
 */
namespace Landarel.Dto
{
    public class TekstregelCriteriumDto
    {
        public int Id { get; set; }
    }
}
