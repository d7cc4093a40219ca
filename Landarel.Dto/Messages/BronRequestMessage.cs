/*
 * Carries one optional BronDto, null unless the sender sets it.
 */
namespace Landarel.Dto.Messages
{
    public class BronRequestMessage : RequestMessage
    {
        public BronDto? Bron { get; set; }
    }
}
