/*
 * Wraps the "TekstregelCriteria" back-end endpoints for listing, adding and editing text-line
 * criteria. Each method builds query criteria or a request message and calls the inherited Get or
 * Post. A response whose Criteria list is null becomes an exception instead of a null result. Add
 * and Edit also require the response to hold exactly one criterium, which they return.
 */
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

public class TekstregelCriteriaService : LandarelApiService
	{
		public TekstregelCriteriaService(HttpClient client, 
		                        AuthenticationStateProvider authenticationStateProvider,
		                        IUserTokenManagementService tokenManagementService,
		                        ILogger<TekstregelCriteriaService> logger)
			: base(client, authenticationStateProvider, tokenManagementService, logger)
		{
		}
		
		public ICollection<TekstregelCriteriumDto> GetAll(int toepassingsgebiedId = 0, bool negeerTpgParameter = false)
        {
            // Parameters are added only when they differ from their defaults, so GetAll() sends an
            // empty criteria set, and GetAll(7, true) sends toepassingsgebiedId "7" and
            // negeerTpgParameter "True".
            var criteria = new Dictionary<string, string>();
			if (toepassingsgebiedId!=0)
			{
				criteria["toepassingsgebiedId"] = toepassingsgebiedId.ToString();
			}

			if (negeerTpgParameter)
			{
				criteria["negeerTpgParameter"] = negeerTpgParameter.ToString();
			}

            var message = Get<TekstregelCriteriumResponseMessage>("TekstregelCriteria", "GetAll", criteria);

            if (message.Criteria == null)
            {
	            throw new System.Exception("Onverwachte fout opgetreden");
            }
            
            return message.Criteria;
        }
		
		public ICollection<TekstregelCriteriumDto> GetKlantvragen()
		{
			var message = Get<TekstregelCriteriumResponseMessage>("TekstregelCriteria", "GetKlantvragen", null);

			// An empty list is returned as is; only null throws.
			if (message.Criteria == null)
			{
				throw new System.Exception("Onverwachte fout opgetreden");
			}
            
			return message.Criteria;
		}
		
		public TekstregelCriteriumDto AddCriterium(TekstregelCriteriumDto criterium)
		{
			var request = new TekstregelCriteriumRequestMessage { Criterium = criterium };
			var message = Post<TekstregelCriteriumRequestMessage, TekstregelCriteriumResponseMessage>("TekstregelCriteria", "AddCriterium", request);

			if (message.Criteria == null)
			{
				throw new System.Exception("Onverwachte fout opgetreden");
			}

			// An empty list or more than one item is treated as an error, just like null.
			if (message.Criteria.Count != 1)
			{
				throw new System.Exception("Onverwachte fout opgetreden");
			}

			return message.Criteria.First();
		}
		
		public TekstregelCriteriumDto EditCriterium(TekstregelCriteriumDto criterium)
		{
			var request = new TekstregelCriteriumRequestMessage { Criterium = criterium };
			// Same request shape as AddCriterium; only the action name differs, and the same
			// single-item check follows.
			var message = Post<TekstregelCriteriumRequestMessage, TekstregelCriteriumResponseMessage>("TekstregelCriteria", "EditCriterium", request);

			if (message.Criteria == null)
			{
				throw new System.Exception("Onverwachte fout opgetreden");
			}

			if (message.Criteria.Count != 1)
			{
				throw new System.Exception("Onverwachte fout opgetreden");
			}

			return message.Criteria.First();
		}
    }
