/*
 * Holds only an integer Id, carried by the DataModel messages.
 */
namespace Landarel.Dto.Documents.Model
{
    public class DataModelDto
    {
        public int Id { get; set; }
    }
}
