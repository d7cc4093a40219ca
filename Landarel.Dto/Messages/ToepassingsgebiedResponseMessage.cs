/*
 * Adds nullable Toepassingsgebieden and VoorbeeldRollen lists to the shared response status
 * fields.
 */
namespace Landarel.Dto.Messages
{
    public class ToepassingsgebiedResponseMessage : ResponseMessage
    {
        public ICollection<ToepassingsgebiedDto>? Toepassingsgebieden { get; set; }
        public ICollection<VoorbeeldRolDto>? VoorbeeldRollen { get; set; }
    }
}
