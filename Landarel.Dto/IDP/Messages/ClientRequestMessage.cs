/*
 * Wraps one ClientDto; the only constructor takes it, so there is no parameterless construction.
 */
using Landarel.Dto.Messages;

namespace Landarel.Dto.IDP.Messages
{
    public class ClientRequestMessage : RequestMessage
    {
        public ClientRequestMessage(ClientDto client)
        {
            Client = client;
        }

        public ClientDto Client { get; set; }
    }
}
