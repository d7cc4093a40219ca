/*
 * Adds a nullable DataModels list to the shared response status fields.
 */
using Landarel.Dto.Documents.Model;

namespace Landarel.Dto.Messages.Documents
{
    public class DataModelResponseMessage : ResponseMessage
    {
        public ICollection<DataModelDto>? DataModels { get; set; }
    }
}
