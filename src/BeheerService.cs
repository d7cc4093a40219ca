/*
 * Reads management data from the "Beheer" controller. Both calls get the same
 * BeheerResponseMessage type, and each reads only its own field, UseCases or DashboardData,
 * ignoring the other.
 */
using System;
using System.Collections.Generic;
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto;
using Landarel.Dto.Messages;

namespace Landarel.ServiceProxy
{
    public class BeheerService : LandarelApiService
    {
        public BeheerService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<LandarelApiService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }


        /// <summary>
        /// An empty UseCases list is returned as is; only a null one counts as an error.
        /// </summary>
        public ICollection<UseCaseDto> GetAllUseCases()
        {
            var result = Get<BeheerResponseMessage>("Beheer", nameof(GetAllUseCases));

            if (result.UseCases is null)
                throw new Exception("Onverwachte fout opgetreden.");

            return result.UseCases;
        }

        /// <summary>
        /// Returns the tables as BeheerResponseMessage.DataTable items; a null DashboardData
        /// throws, whereas an empty collection is passed through unchanged.
        /// </summary>
        public ICollection<BeheerResponseMessage.DataTable> GetDashboardData()
        {
            var result = Get<BeheerResponseMessage>("Beheer", nameof(GetDashboardData));

            if (result.DashboardData is null)
                throw new Exception("Onverwachte fout opgetreden.");

            return result.DashboardData;
        }
    }
}
