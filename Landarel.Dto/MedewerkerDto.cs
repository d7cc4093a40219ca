/*
 * Holds the role ids as a list of integers, starting empty.
 */
namespace Landarel.Dto
{
    public class MedewerkerDto
    {
        public ICollection<int> RolIds { get; set; } = new List<int>();
    }
}
