/*
 * Adds a nullable Roles list of RoleDto to the response status fields.
 */
using Landarel.Dto.Messages;

namespace Landarel.Dto.IDP.Messages
{
    public class UserRoleResponseMessage : ResponseMessage
    {
        public ICollection<RoleDto>? Roles { get; set; }
    }
}
