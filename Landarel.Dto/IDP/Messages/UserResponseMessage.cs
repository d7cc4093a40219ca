/*
 * Adds a nullable Users list to the shared response status fields.
 */
using Landarel.Dto.Messages;

namespace Landarel.Dto.IDP.Messages
{
    public class UserResponseMessage : ResponseMessage
    {
        public ICollection<UserDto>? Users { get; set; }
    }
}
