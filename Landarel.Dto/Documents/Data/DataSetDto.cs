/*
 * Holds only an integer Id, carried by the DataSet messages.
 */
namespace Landarel.Dto.Documents.Data
{
    public class DataSetDto
    {
        public int Id { get; set; }
    }
}
