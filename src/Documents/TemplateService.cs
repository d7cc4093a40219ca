/*
 * Proxy for document templates. It uses the shared pattern of the data model and data set proxies:
 * call the inherited Get or Post helper, then unwrap the Templates list from the
 * TemplateResponseMessage. Besides single lookups and whole-list reads, it can fetch several
 * templates at once by sending their ids in the request body. Single-item methods demand exactly
 * one returned template. List methods accept any count, but throw when the list itself is null.
 */
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto.Documents.Templates;
using Landarel.Dto.Messages.Documents;

namespace Landarel.ServiceProxy.Documents
{
    public class TemplateService : LandarelApiService
    {
        /// <summary>
        /// Receives the typed HttpClient with the Landarel base address from AddProxyServices and
        /// hands all dependencies to the base class.
        /// </summary>
        public TemplateService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<LandarelApiService> logger) : base(client, authenticationStateProvider, tokenManagementService, logger)
        {
        }

        public ICollection<TemplateDto> GetAll()
        {
            var responseMessage = Get<TemplateResponseMessage>("Template", "GetAll");

            if (responseMessage.Templates is null)
            {
                throw new Exception("Onbekende fout opgetreden.");
            }

            return responseMessage.Templates;
        }

        /// <summary>
        /// Returns the only template in the reply. Zero results or several results both throw the
        /// not-found exception.
        /// </summary>
        public TemplateDto GetById(int id)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "id", id.ToString() }
            };

            var responseMessage = Get<TemplateResponseMessage>("Template", "GetById", parameters);

            if (responseMessage.Templates is null)
            {
                throw new Exception("Onbekende fout opgetreden.");
            }

            if (responseMessage.Templates.Count != 1)
            {
                throw new Exception("Template niet gevonden.");
            }

            return responseMessage.Templates.First();
        }

        /// <summary>
        /// Ids are sent by POST in the request body rather than as query parameters. The result is
        /// not checked against the requested ids: for ids 1, 2 and 3, a reply with only templates 1
        /// and 3 is returned as is, without an error.
        /// </summary>
        public ICollection<TemplateDto> GetByIds(IEnumerable<int> ids)
        {
            // ToList enumerates the ids once, before the request is sent. An empty sequence sends
            // an empty list, and a deferred query is evaluated at this point.
            TemplateRequestMessage requestMessage = new TemplateRequestMessage() { Ids = ids.ToList() };

            var responseMessage = Post<TemplateRequestMessage, TemplateResponseMessage>("Template", "GetByIds", requestMessage);

            if (responseMessage.Templates is null)
            {
                throw new Exception("Onbekende fout opgetreden.");
            }

            return responseMessage.Templates;
        }

        /// <summary>
        /// Returns the template echoed by the server rather than the argument. A reply without
        /// exactly one template throws.
        /// </summary>
        public TemplateDto AddTemplate(TemplateDto template)
        {
            TemplateRequestMessage requestMessage = new TemplateRequestMessage();
            requestMessage.Template = template;

            var responseMessage = Post<TemplateRequestMessage, TemplateResponseMessage>("Template", "AddTemplate", requestMessage);

            if (responseMessage.Templates is null)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            if (responseMessage.Templates.Count != 1)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            return responseMessage.Templates.First();
        }

        /// <summary>
        /// Same request wrapping as AddTemplate, but posted to the edit endpoint. The server must
        /// send back exactly one template.
        /// </summary>
        public TemplateDto EditTemplate(TemplateDto template)
        {
            TemplateRequestMessage requestMessage = new TemplateRequestMessage();
            requestMessage.Template = template;

            var responseMessage = Post<TemplateRequestMessage, TemplateResponseMessage>("Template", "EditTemplate", requestMessage);

            if (responseMessage.Templates is null)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            if (responseMessage.Templates.Count != 1)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            return responseMessage.Templates.First();
        }
    }
}
