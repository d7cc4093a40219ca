/*
 * IsSucceeded starts false and ErrorMessages empty; the responses of RemoteApiService's Get and
 * Post derive from it.
 */
namespace Landarel.Dto.Messages
{
    public class ResponseMessage
    {
        public bool IsSucceeded { get; set; }
        public ICollection<string> ErrorMessages { get; set; } = new List<string>();
    }
}
