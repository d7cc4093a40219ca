/*
 * Manages Bron records through the "Bron" controller: GetAll lists them with toepassingsgebiedId
 * and bedrijfId as parameters, and Add and Edit each post one BronDto and return the single source
 * the response carries.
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
    public class BronService : LandarelApiService
    {
        public BronService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<BronService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }

        public ICollection<BronDto> GetAll(int toepassingsgebiedId = 0, int bedrijfId = 0)
        {
            // Both ids are always sent, so a plain GetAll() passes "0" for toepassingsgebiedId and
            // for bedrijfId.
            var prms = new Dictionary<string, string>()
            {
                { "toepassingsgebiedId", toepassingsgebiedId.ToString() },
                { "bedrijfId", bedrijfId.ToString() }
            };
            var res = Get<BronResponseMessage>("Bron", nameof(GetAll), prms);
            // A missing Bronnen list yields a new empty list instead of an exception, so callers
            // never receive null from this method.
            return res.Bronnen ?? new List<BronDto>();
        }

        public BronDto Add(BronDto bron)
        {
            var req = new BronRequestMessage() { Bron = bron };
            var res = Post<BronRequestMessage, BronResponseMessage>("Bron", nameof(Add), req);

            // The null check comes first in the same condition, so Count is only read when the
            // list exists; zero or several sources both throw.
            if (res.Bronnen is null || res.Bronnen.Count != 1)
                throw new Exception($"Onverwacht fout opgetreden.");

            return res.Bronnen.First();
        }

        public BronDto Edit(BronDto bron)
        {
            var req = new BronRequestMessage() { Bron = bron };
            var res = Post<BronRequestMessage, BronResponseMessage>("Bron", nameof(Edit), req);

            if (res.Bronnen is null || res.Bronnen.Count != 1)
                throw new Exception($"Onverwacht fout opgetreden.");

            return res.Bronnen.First();
        }
    }
}
