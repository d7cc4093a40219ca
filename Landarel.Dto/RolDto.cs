/*
 * Holds only an integer Id; AutorisatieMatrixDto lists these as Rollen.
 */
namespace Landarel.Dto
{
    public class RolDto
    {
        public int Id { get; set; }
    }
}
