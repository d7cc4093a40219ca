/*
 * Holds a RolId; AutorisatieMatrixDto collects these in its Autorisaties list.
 */
namespace Landarel.Dto
{
    public class AutorisatieDto
    {
        public int RolId { get; set; }
    }
}
