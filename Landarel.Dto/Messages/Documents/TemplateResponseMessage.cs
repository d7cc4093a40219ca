/*
 * Adds a nullable Templates list to the shared response status fields.
 */
using Landarel.Dto.Documents.Templates;

namespace Landarel.Dto.Messages.Documents
{
    public class TemplateResponseMessage : ResponseMessage
    {
        public ICollection<TemplateDto>? Templates { get; set; }
    }
}
