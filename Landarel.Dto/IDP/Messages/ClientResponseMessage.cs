/*
 * Adds a nullable Clients list to the shared response status fields.
 */
using Landarel.Dto.Messages;

namespace Landarel.Dto.IDP.Messages
{
    public class ClientResponseMessage : ResponseMessage
    {
        public ICollection<ClientDto>? Clients { get; set; }
    }
}
