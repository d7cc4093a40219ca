/*
 * Proxy for data sets, built on the same pattern as the data model proxy. It sends requests
 * through the inherited Get and Post helpers and reads the DataSets list from each
 * DataSetResponseMessage. Reads return the whole list or a single entry. Writes wrap one DTO in a
 * DataSetRequestMessage and require the server to echo exactly one data set. The exception
 * messages differ between reads and writes, so callers can tell a failed lookup from a failed
 * save.
 */
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto.Documents.Data;
using Landarel.Dto.Messages.Documents;

namespace Landarel.ServiceProxy.Documents
{
    public class DataSetService : LandarelApiService
    {
        /// <summary>
        /// The HttpClient is supplied by the typed-client registration in AddProxyServices. It is
        /// forwarded to the base class together with the authentication and token services.
        /// </summary>
        public DataSetService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<LandarelApiService> logger) : base(client, authenticationStateProvider, tokenManagementService, logger)
        {
        }

        public ICollection<DataSetDto> GetAll()
        {
            var responseMessage = Get<DataSetResponseMessage>("DataSet", "GetAll");

            if (responseMessage.DataSets is null)
            {
                throw new Exception("Onbekende fout opgetreden.");
            }

            return responseMessage.DataSets;
        }

        /// <summary>
        /// For id 42 the parameter map holds "id" → "42". A reply with exactly one data set returns
        /// it, while a reply with zero or two data sets throws the not-found exception.
        /// </summary>
        public DataSetDto GetById(int id)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "id", id.ToString() }
            };

            var responseMessage = Get<DataSetResponseMessage>("DataSet", "GetById", parameters);

            if (responseMessage.DataSets is null)
            {
                throw new Exception("Onbekende fout opgetreden.");
            }

            if (responseMessage.DataSets.Count != 1)
            {
                throw new Exception("Dataset niet gevonden.");
            }

            return responseMessage.DataSets.First();
        }

        public DataSetDto AddDataSet(DataSetDto dataSet)
        {
            DataSetRequestMessage requestMessage = new DataSetRequestMessage();
            requestMessage.DataSet = dataSet;

            // Only the DataSets list of the reply is inspected here. Whatever the base Post does
            // with transport or status failures happens before these checks.
            var responseMessage = Post<DataSetRequestMessage, DataSetResponseMessage>("DataSet", "AddDataSet", requestMessage);

            if (responseMessage.DataSets is null)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            if (responseMessage.DataSets.Count != 1)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            return responseMessage.DataSets.First();
        }

        /// <summary>
        /// Both a null list and a count other than one raise the same message. The returned object
        /// is the server's copy of the data set, not the argument.
        /// </summary>
        public DataSetDto EditDataSet(DataSetDto dataSet)
        {
            DataSetRequestMessage requestMessage = new DataSetRequestMessage();
            requestMessage.DataSet = dataSet;

            var responseMessage = Post<DataSetRequestMessage, DataSetResponseMessage>("DataSet", "EditDataSet", requestMessage);

            if (responseMessage.DataSets is null)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            if (responseMessage.DataSets.Count != 1)
            {
                throw new Exception("Onverwachte fout opgetreden.");
            }

            return responseMessage.DataSets.First();
        }
    }
}
