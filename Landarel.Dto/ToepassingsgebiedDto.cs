/*
 * Holds only an integer Id, carried by the Toepassingsgebied messages.
 */
namespace Landarel.Dto
{
    public class ToepassingsgebiedDto
    {
        public int Id { get; set; }
    }
}
