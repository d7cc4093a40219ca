/*
 * Carries one optional DataModelDto, null unless the sender sets it.
 */
using Landarel.Dto.Documents.Model;

namespace Landarel.Dto.Messages.Documents
{
    public class DataModelRequestMessage : RequestMessage
    {
        public DataModelDto? DataModel { get; set; }
    }
}
