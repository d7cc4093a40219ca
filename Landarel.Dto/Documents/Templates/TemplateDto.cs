/*
 * Holds only an integer Id, carried by the Template messages.
 */
namespace Landarel.Dto.Documents.Templates
{
    public class TemplateDto
    {
        public int Id { get; set; }
    }
}
