/*
 * Adds nullable UseCases and DashboardData lists; the nested DataTable declares no members.
 */
namespace Landarel.Dto.Messages
{
    public class BeheerResponseMessage : ResponseMessage
    {
        public ICollection<UseCaseDto>? UseCases { get; set; }
        public ICollection<DataTable>? DashboardData { get; set; }

        public class DataTable
        {
        }
    }
}
