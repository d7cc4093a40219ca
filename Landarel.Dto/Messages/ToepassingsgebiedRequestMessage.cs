/*
 * Carries nullable Toepassingsgebied and VoorbeeldRol payloads, both null until set.
 */
namespace Landarel.Dto.Messages
{
    public class ToepassingsgebiedRequestMessage : RequestMessage
    {
        public ToepassingsgebiedDto? Toepassingsgebied { get; set; }
        public VoorbeeldRolDto? VoorbeeldRol { get; set; }
    }
}
