/*
 * Sends gap-analysis requests to the "Analyse" controller and returns the result list; GetStatus
 * is the same call as GapAnalyse with herevalueren fixed to false.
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
    public class AnalyseService : LandarelApiService
    {
        public AnalyseService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<AnalyseService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }

        public ICollection<GapAnalyseResultaatDto> GetStatus(int bedrijfId, IEnumerable<int> toepassingsgebiedIds)
            => GapAnalyse(bedrijfId, toepassingsgebiedIds, false);

        public ICollection<GapAnalyseResultaatDto> GapAnalyse(int bedrijfId, IEnumerable<int> toepassingsgebiedIds, bool herevalueren)
        {
            // ToArray enumerates the ids once into the request; an empty sequence is still posted
            // as an empty array, and a null sequence throws before any call is made.
            var req = new GapAnalyseRequestMessage() { BedrijfId = bedrijfId, ToepassingsgebiedIds = toepassingsgebiedIds.ToArray(), Herevalueren = herevalueren };
            var res = Post<GapAnalyseRequestMessage, GapAnalyseResponseMessage>("Analyse", nameof(GapAnalyse), req);

            // Only a missing Resultaten list counts as a failure; an empty list is returned as it
            // is.
            if (res.Resultaten is null)
                throw new Exception("Onverwachte fout opgetreden.");

            return res.Resultaten;
        }
    }
}
