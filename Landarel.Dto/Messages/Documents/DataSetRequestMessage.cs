/*
 * Carries one optional DataSetDto, null unless the sender sets it.
 */
using Landarel.Dto.Documents.Data;

namespace Landarel.Dto.Messages.Documents
{
    public class DataSetRequestMessage : RequestMessage
    {
        public DataSetDto? DataSet { get; set; }
    }
}
