/*
 * Proxies the "Contract" controller: GetAll and GetById read contracts, and RegistreerNieuw posts
 * a new contract together with a BedrijfDto and a MedewerkerDto in one request. Every call unwraps
 * the Contracten list of a ContractResponseMessage. The single-contract calls throw unless exactly
 * one contract comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto;
using Landarel.Dto.Messages;

namespace Landarel.ServiceProxy
{
    public class ContractService : LandarelApiService
    {
        public ContractService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<ContractService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }

        /// <summary>
        /// Both filters are always sent; with the defaults the parameters are bedrijfId "0" and
        /// inclusiefInactief "False".
        /// </summary>
        public ICollection<ContractDto> GetAll(int bedrijfId = 0, bool inclusiefInactief = false)
        {
            var prms = new Dictionary<string, string>();
            prms["bedrijfId"] = bedrijfId.ToString();
            prms["inclusiefInactief"] = inclusiefInactief.ToString();
            var result = Get<ContractResponseMessage>("Contract", nameof(GetAll), prms);

            if (result.Contracten is null)
                throw new Exception("Onverwachte fout opgetreden.");

            return result.Contracten;
        }

        public ContractDto GetById(int id)
        {
            var prms = new Dictionary<string, string>();
            prms["id"] = id.ToString();
            var result = Get<ContractResponseMessage>("Contract", nameof(GetById), prms);

            // A missing list and a wrong count raise the same message, so the exception does not
            // say whether the id was unknown.
            if (result.Contracten is null)
                throw new Exception("Onbekende fout opgetreden");

            if (result.Contracten.Count != 1)
                throw new Exception("Onbekende fout opgetreden");

            return result.Contracten.First();
        }

        /// <summary>
        /// The three DTOs travel in one ContractRequestMessage, so the server receives them in a
        /// single call; the contract returned is the one from the response, not the argument.
        /// </summary>
        public ContractDto RegistreerNieuw(ContractDto contract, BedrijfDto bedrijf, MedewerkerDto medewerker)
        {
            var req = new ContractRequestMessage() { Contract = contract, Bedrijf = bedrijf, Medewerker = medewerker };
            var result = Post<ContractRequestMessage, ContractResponseMessage>("Contract", nameof(RegistreerNieuw), req);

            if (result.Contracten is null)
                throw new Exception("Onbekende fout opgetreden");

            if (result.Contracten.Count != 1)
                throw new Exception("Onbekende fout opgetreden");

            return result.Contracten.First();
        }
    }
}
