/*
 * Holds only an integer Id; Bedrijf, Contract and Organisatie messages carry it.
 */
namespace Landarel.Dto
{
    public class BedrijfDto
    {
        public int Id { get; set; }
    }
}
