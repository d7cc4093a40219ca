/*
 * Adds a nullable Scopes list to the shared response status fields.
 */
using Landarel.Dto.Messages;

namespace Landarel.Dto.IDP.Messages
{
    public class ApiScopeResponseMessage : ResponseMessage
    {
        public ICollection<ApiScopeDto>? Scopes { get; set; }
    }
}
