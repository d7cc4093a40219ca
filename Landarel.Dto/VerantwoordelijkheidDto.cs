/*
 * Holds a single integer Id property and nothing else.
 */
namespace Landarel.Dto
{
    public class VerantwoordelijkheidDto
    {
        public int Id { get; set; }
    }
}
