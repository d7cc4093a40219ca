/*
 * Declares no members; UserRoleResponseMessage lists these as Roles.
 */
namespace Landarel.Dto.IDP
{
    public class RoleDto
    {
    }
}
