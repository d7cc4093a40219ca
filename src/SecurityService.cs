/*
 * Loads the current employee and an authorization matrix narrowed to that employee's roles,
 * fetched once per instance on first need. Init makes two "Organisatie" GET calls in order,
 * because the second result is filtered with the RolIds from the first. GetMedewerker calls Init
 * itself, so callers need no set-up order. IsUseCaseToegestaan ignores the cached data and asks
 * the back-end on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto;
using Landarel.Dto.Messages;
using Landarel.Framework.Extensions;

namespace Landarel.ServiceProxy;

public class SecurityService : LandarelApiService
	{
		/// <summary>
		/// Set only after both calls and all checks pass, so a thrown exception leaves it false and
		/// the next Init call retries from the start.
		/// </summary>
		private bool _isInitialized = false;
		private MedewerkerDto? _medewerker;
		private AutorisatieMatrixDto? _autorisatiematrix;
		
		public SecurityService(HttpClient client, 
		                       AuthenticationStateProvider authenticationStateProvider,
		                       IUserTokenManagementService tokenManagementService,
		                       ILogger<LandarelApiService> logger)
			: base(client, authenticationStateProvider, tokenManagementService, logger)
		{
			Logger.LogTrace("Constructing SecurityService");
		}
		
		public void Init()
		{
			if (!_isInitialized)
			{
				Logger.LogTrace("Initializing SecurityService");

				var message = Get<OrganisatieResponseMessage>("Organisatie", "GetHuidigeMedewerker", null);

                if (message.Medewerkers == null)
				{
					throw new System.Exception("Onverwachte fout opgetreden.");
				}

				// An empty list and a list of several employees are both errors; exactly one
				// employee is required.
				if (message.Medewerkers.Count != 1)
				{
					throw new System.Exception("Onverwachte fout opgetreden.");
				}

				_medewerker = message.Medewerkers.First();

				var matrixMessage = Get<OrganisatieResponseMessage>("Organisatie", "GetAutorisatieMatrix", null);

				if (matrixMessage.Autorisatiematrix==null)
				{
					throw new System.Exception("Onbekende fout opgetreden.");
				}

				// Keeps every use case but only the roles and authorizations tied to the
				// employee's RolIds; for example, RolIds {2, 5} with roles 1, 2 and 3 keeps only
				// role 2.
				_autorisatiematrix = new AutorisatieMatrixDto
					                     {
						                     UseCases = matrixMessage.Autorisatiematrix.UseCases,
						                     Rollen = matrixMessage.Autorisatiematrix.Rollen.Where(f => _medewerker!.RolIds.Contains(f.Id)).ToList(),
						                     Autorisaties = matrixMessage.Autorisatiematrix.Autorisaties.Where(f => _medewerker!.RolIds.Contains(f.RolId)).ToList()
					                     };

				_isInitialized = true;
			}
		}

		public MedewerkerDto GetMedewerker()
		{
			Init();
			return _medewerker!;
		}
		
		public bool IsUseCaseToegestaan(UseCaseId useCaseId, int bedrijfId = 0)
		{
			try
			{
				// bedrijfId is always sent, as "0" when the caller leaves it out.
				var criteria = new Dictionary<string, string>
					               {
						               { "useCaseId", ((int)useCaseId).ToString() },
						               { "bedrijfId", bedrijfId.ToString() }
					               };

				return Get<OrganisatieResponseMessage>("Organisatie", "IsUseCaseToegestaan", criteria).IsSucceeded;
			}
			catch
			{
				return false;
			}
		}
	}
