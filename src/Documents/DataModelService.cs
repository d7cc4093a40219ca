/*
 * Client-side proxy for data model records. Each public method calls one remote endpoint through
 * the inherited Get or Post helper and unwraps the DataModels list from the
 * DataModelResponseMessage. Add and edit wrap the DTO in a DataModelRequestMessage and expect
 * exactly one model back. A null list raises an exception in every method, and the single-item
 * methods also throw when the count is not exactly one.
 */
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto.Documents.Model;
using Landarel.Dto.Messages.Documents;

namespace Landarel.ServiceProxy.Documents
{
    public class DataModelService : LandarelApiService
    {
        /// <summary>
        /// The HttpClient comes from the typed-client registration in AddProxyServices, which sets
        /// the Landarel API base address. Every argument is passed to the base class unchanged.
        /// </summary>
        public DataModelService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<LandarelApiService> logger) : base(client, authenticationStateProvider, tokenManagementService, logger)
        {
        }

        /// <summary>
        /// An empty list is returned as is; only a missing list counts as an error.
        /// </summary>
        public ICollection<DataModelDto> GetAll()
        {
            var responseMessage = Get<DataModelResponseMessage>("DataModel", "GetAll");

            if (responseMessage.DataModels is null)
            {
                throw new Exception("Onbekende fout opgetreden.");
            }

            return responseMessage.DataModels;
        }

        public DataModelDto GetById(int id)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "id", id.ToString() }
            };

            var responseMessage = Get<DataModelResponseMessage>("DataModel", "GetById", parameters);

            if (responseMessage.DataModels is null)
            {
                throw new Exception("Onbekende fout opgetreden.");
            }

            // Zero matches and more than one match both end here. A duplicate on the server
            // therefore reports the same not-found message as an id that does not exist.
            if (responseMessage.DataModels.Count != 1)
            {
                throw new Exception("Datamodel niet gevonden.");
            }

            return responseMessage.DataModels.First();
        }

        /// <summary>
        /// Returns the model sent back by the server, not the argument passed in, so callers should
        /// keep the returned instance.
        /// </summary>
        public DataModelDto AddDataModel(DataModelDto dataModel)
        {
            DataModelRequestMessage requestMessage = new DataModelRequestMessage();
            requestMessage.DataModel = dataModel;

            var responseMessage = Post<DataModelRequestMessage, DataModelResponseMessage>("DataModel", "AddDataModel", requestMessage);

            if (responseMessage.DataModels is null)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            if (responseMessage.DataModels.Count != 1)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            return responseMessage.DataModels.First();
        }

        public DataModelDto EditDataModel(DataModelDto dataModel)
        {
            DataModelRequestMessage requestMessage = new DataModelRequestMessage();
            requestMessage.DataModel = dataModel;

            var responseMessage = Post<DataModelRequestMessage, DataModelResponseMessage>("DataModel", "EditDataModel", requestMessage);

            if (responseMessage.DataModels is null)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            if (responseMessage.DataModels.Count != 1)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            return responseMessage.DataModels.First();
        }
    }
}
