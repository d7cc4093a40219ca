/*
 * Holds a string Id that starts as an empty string, not null.
 */
namespace Landarel.Dto.IDP
{
    public class UserDto
    {
        public string Id { get; set; } = string.Empty;
    }
}
