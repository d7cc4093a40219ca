/*
 * Carries an optional TemplateDto and a list of integer Ids that starts empty.
 */
using Landarel.Dto.Documents.Templates;

namespace Landarel.Dto.Messages.Documents
{
    public class TemplateRequestMessage : RequestMessage
    {
        public TemplateDto? Template { get; set; }
        public List<int> Ids { get; set; } = new List<int>();
    }
}
