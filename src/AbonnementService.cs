/*
 * Wraps the "Abonnement" actions of the remote API: each method builds a parameter dictionary or
 * request message, calls the inherited Get or Post with controller and action names, and unwraps
 * the Abonnementen list from the AbonnementResponseMessage. Lookups and writes require exactly one
 * item back and throw otherwise. GetHuidigeAbonnement instead treats a missing list as having no
 * current subscription. Some action names are literals and some come from nameof, so renaming a
 * method that uses nameof also changes the action name it sends.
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
    public class AbonnementService : LandarelApiService
    {
        public AbonnementService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<AbonnementService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }

        /// <summary>
        /// The flag is sent as bool.ToString(), so the default produces the value "False" and true
        /// produces "True".
        /// </summary>
        public ICollection<AbonnementDto> GetAll(bool inclusiefInactief = false)
        {
            var prms = new Dictionary<string, string>();
            prms["inclusiefInactief"] = inclusiefInactief.ToString();
            var result = Get<AbonnementResponseMessage>("Abonnement", "GetAll", prms);

            if (result.Abonnementen is null)
                throw new Exception("Onbekende fout opgetreden.");

            return result.Abonnementen;
        }

        public AbonnementDto GetById(int id)
        {
            var prms = new Dictionary<string, string>()
            {
                { "id", id.ToString() }
            };

            var result = Get<AbonnementResponseMessage>("Abonnement", "GetById", prms);

            if (result.Abonnementen is null)
                throw new Exception("Onbekende fout opgetreden.");

            // Both zero and several results reach this check, so two items coming back for one id
            // also raise "Abonnement niet gevonden."
            if (result.Abonnementen.Count != 1)
                throw new Exception("Abonnement niet gevonden.");

            return result.Abonnementen.First();
        }

        /// <summary>
        /// Returns null both when the list is absent and, through FirstOrDefault, when it is empty,
        /// rather than throwing like the other reads.
        /// </summary>
        public AbonnementDto? GetHuidigeAbonnement()
        {
            var result = Get<AbonnementResponseMessage>("Abonnement", nameof(GetHuidigeAbonnement));

            if (result.Abonnementen is null)
                return null;

            return result.Abonnementen.FirstOrDefault();
        }


        /// <summary>
        /// Returns the single item from the response, not the object passed in, so callers should
        /// continue with the return value.
        /// </summary>
        public AbonnementDto AddAbonnement(AbonnementDto abonnement)
        {
            var req = new AbonnementRequestMessage();
            req.Abonnement = abonnement;
            var result = Post<AbonnementRequestMessage, AbonnementResponseMessage>("Abonnement", nameof(AddAbonnement), req);

            if (result.Abonnementen is null)
                throw new Exception("Onverwachte fout opgetreden.");

            if (result.Abonnementen.Count != 1)
                throw new Exception("Onverwachte fout opgetreden.");

            return result.Abonnementen.First();
        }

        public AbonnementDto EditAbonnement(AbonnementDto abonnement)
        {
            var req = new AbonnementRequestMessage();
            req.Abonnement = abonnement;
            var result = Post<AbonnementRequestMessage, AbonnementResponseMessage>("Abonnement", nameof(EditAbonnement), req);

            if (result.Abonnementen is null)
                throw new Exception("Onverwachte fout opgetreden.");

            if (result.Abonnementen.Count != 1)
                throw new Exception("Onverwachte fout opgetreden.");

            return result.Abonnementen.First();
        }

    }
}
