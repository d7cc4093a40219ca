/*
 * Declares no members; AutorisatieMatrixDto and BeheerResponseMessage list these as UseCases.
 */
namespace Landarel.Dto
{
    public class UseCaseDto
    {
    }
}
