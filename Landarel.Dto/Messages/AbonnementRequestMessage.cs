/*
 * Carries one optional AbonnementDto, null unless the sender sets it.
 */
namespace Landarel.Dto.Messages
{
    public class AbonnementRequestMessage : RequestMessage
    {
        public AbonnementDto? Abonnement { get; set; }
    }
}
