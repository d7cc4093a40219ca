/*
 * Declares no members; RemoteApiService.Post accepts only request types derived from it.
 */
namespace Landarel.Dto.Messages
{
    public class RequestMessage
    {
    }
}
