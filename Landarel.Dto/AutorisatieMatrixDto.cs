/*
 * Groups UseCases, Rollen and Autorisaties in three lists that start empty instead of null.
 */
namespace Landarel.Dto
{
    public class AutorisatieMatrixDto
    {
        public ICollection<UseCaseDto> UseCases { get; set; } = new List<UseCaseDto>();
        public ICollection<RolDto> Rollen { get; set; } = new List<RolDto>();
        public ICollection<AutorisatieDto> Autorisaties { get; set; } = new List<AutorisatieDto>();
    }
}
