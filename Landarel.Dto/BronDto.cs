/*
 * Holds only an integer Id, carried by BronRequestMessage and BronResponseMessage.
 */
namespace Landarel.Dto
{
    public class BronDto
    {
        public int Id { get; set; }
    }
}
