/*
 * Reads the audit trail through the "AuditTrail" controller: GetObjectTypes fetches a list of
 * object type names, and Get posts object types, an object id and an optional date range, then
 * returns the records from the response.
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
    public class AuditTrailService : LandarelApiService
    {
        public AuditTrailService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<AuditTrailService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }

        public ICollection<string> GetObjectTypes()
        {
            var res = Get<AuditTrailResponseMessage>("AuditTrail", nameof(GetObjectTypes));

            if (res.ObjectTypes is null)
                throw new Exception("Onverwachte fout opgetreden.");

            return res.ObjectTypes;
        }

        public ICollection<AuditRecordDto> Get(IEnumerable<string> objectTypen, string objectId, DateTime? van = null, DateTime? tm = null)
        {
            var req = new AuditTrailRequestMessage();
            // The types are copied into a new list, so later changes to the caller's sequence do
            // not reach the request; a null sequence throws here.
            req.ObjectTypen = new List<string>(objectTypen);
            req.ObjectId = objectId;
            // Van and tm stay null when omitted and are sent unset.
            req.Van = van;
            req.Tm = tm;

            var res = Post<AuditTrailRequestMessage, AuditTrailResponseMessage>("AuditTrail", "Get", req);

            if (res.AuditTrail is null)
                throw new Exception("Onverwachte fout opgetreden.");

            return res.AuditTrail;
        }
    }
}
