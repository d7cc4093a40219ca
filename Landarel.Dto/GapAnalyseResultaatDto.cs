/*
 * Declares no members; GapAnalyseResponseMessage returns a collection of these as Resultaten.
 */
namespace Landarel.Dto
{
    public class GapAnalyseResultaatDto
    {
    }
}
