/*
 * Holds an integer Id and an integer ToepassingsgebiedId.
 */
namespace Landarel.Dto
{
    public class VoorbeeldRolDto
    {
        public int Id { get; set; }
        public int ToepassingsgebiedId { get; set; }
    }
}
