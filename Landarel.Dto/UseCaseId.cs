/*
 * Declares no named members, so every value comes from casting an integer.
 */
namespace Landarel.Dto
{
    public enum UseCaseId
    {
    }
}
