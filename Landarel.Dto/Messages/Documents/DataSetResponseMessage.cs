/*
 * Adds a nullable DataSets list to the shared response status fields.
 */
using Landarel.Dto.Documents.Data;

namespace Landarel.Dto.Messages.Documents
{
    public class DataSetResponseMessage : ResponseMessage
    {
        public ICollection<DataSetDto>? DataSets { get; set; }
    }
}
