/*
 * Proxies the "Bedrijf" controller: GetAll lists companies, GetBedrijfById fetches one by id, and
 * Update posts a changed company and returns the copy from the response. The single-item calls
 * insist on exactly one company in the response. They throw the same generic message for a missing
 * list and for a wrong count, so callers cannot tell these cases apart from the exception.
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
    public class BedrijfService : LandarelApiService
    {
        public BedrijfService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<BedrijfService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }

        public ICollection<BedrijfDto> GetAll()
        {
            var result = Get<BedrijfResponseMessage>("Bedrijf", nameof(GetAll));

            if (result.Bedrijven is null)
                throw new Exception("Onverwachte fout opgetreden.");

            return result.Bedrijven;
        }

        public BedrijfDto GetBedrijfById(int bedrijfId)
        {
            var prms = new Dictionary<string, string>()
            { 
                { "bedrijfId", bedrijfId.ToString() }
            };

            var result = Get<OrganisatieResponseMessage>("Bedrijf", nameof(GetBedrijfById), prms);

            if (result.Bedrijven is null)
                throw new Exception("Onverwachte fout opgetreden.");

            // Zero results, such as for an unknown id, and more than one result both fail this
            // check.
            if (result.Bedrijven.Count != 1)
                throw new Exception("Onverwachte fout opgetreden.");

            return result.Bedrijven.First();
        }

        public BedrijfDto Update(BedrijfDto bedrijf)
        {
            // BedrijfRequestMessage takes the DTO through its constructor, unlike the other
            // request messages here, which are filled through property setters.
            var req = new BedrijfRequestMessage(bedrijf);

            var result = Post<BedrijfRequestMessage, BedrijfResponseMessage>("Bedrijf", nameof(Update), req);

            if (result.Bedrijven is null)
                throw new Exception("Onverwachte fout opgetreden.");

            if (result.Bedrijven.Count != 1)
                throw new Exception("Onverwachte fout opgetreden.");

            return result.Bedrijven.First();
        }
    }
}
