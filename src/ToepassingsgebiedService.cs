/*
 * Proxy for Toepassingsgebied operations on the Landarel API: reading application areas, adding
 * and editing them, linking and unlinking Verantwoordelijkheid and Bron records, and managing
 * VoorbeeldRol entries. Each method makes one inherited Get or Post call with "Toepassingsgebied"
 * as the resource name and reads a ToepassingsgebiedResponseMessage, whose Toepassingsgebieden or
 * VoorbeeldRollen collection holds the result. Methods returning one item require that collection
 * to hold exactly one element and throw a generic Exception otherwise. Link changes pass ids as
 * string parameters to Get, while whole DTOs are sent with Post.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto;
using Landarel.Dto.Messages;

namespace Landarel.ServiceProxy
{
    public class ToepassingsgebiedService
        : LandarelApiService
    { 
        /// <summary>
        /// Explicit constructor that only forwards the dependencies to LandarelApiService.
        /// </summary>
        public ToepassingsgebiedService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, Duende.AccessTokenManagement.OpenIdConnect.IUserTokenManagementService tokenManagementService, ILogger<ToepassingsgebiedService> logger)
        : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }

        /// <summary>
        /// bedrijfId defaults to 0, and 0 is still sent as "bedrijfId" = "0"; for example GetAll(5)
        /// sends "5".
        /// </summary>
        public ICollection<ToepassingsgebiedDto> GetAll(int bedrijfId = 0)
        {
            var parameters = new Dictionary<string, string>()
            {
                { "bedrijfId", bedrijfId.ToString() }
            };
            // An empty list is returned unchanged; only a null list is an error.
            var response = Get<ToepassingsgebiedResponseMessage>("Toepassingsgebied", "GetAll", parameters);
            if (response.Toepassingsgebieden is null) 
                throw new Exception("Onverwachte fout opgetreden");
            return response.Toepassingsgebieden;
        }

        public ToepassingsgebiedDto GetById(int id)
        {
            var parameters = new Dictionary<string, string>()
            {
                { "id", id.ToString() }
            };
            var response = Get<ToepassingsgebiedResponseMessage>("Toepassingsgebied", "GetById", parameters);
            if (response.Toepassingsgebieden is null) 
                throw new Exception("Onverwachte fout opgetreden");
            // Zero and several matches throw the same message, so the caller cannot tell a missing
            // id from another failure.
            if (response.Toepassingsgebieden.Count != 1)
                throw new Exception("Onverwachte fout opgetreden");
            return response.Toepassingsgebieden.First();
        }

        public ToepassingsgebiedDto AddToepassingsgebied(ToepassingsgebiedDto gebied)
        {
            // The DTO goes into the request's Toepassingsgebied property, and the other properties
            // of the message, such as VoorbeeldRol, keep their defaults.
            var request = new ToepassingsgebiedRequestMessage()
            {
                Toepassingsgebied = gebied
            };

            var response = Post<ToepassingsgebiedRequestMessage, ToepassingsgebiedResponseMessage>("Toepassingsgebied", "AddToepassingsgebied", request);
            if (response.Toepassingsgebieden is null) 
                throw new Exception("Onverwachte fout opgetreden");
            if (response.Toepassingsgebieden.Count != 1)
                throw new Exception("Onverwachte fout opgetreden");

            // The caller gets the single DTO from the response, and the gebied argument itself is
            // not updated by this method.
            return response.Toepassingsgebieden.First();
        }

        public ToepassingsgebiedDto EditToepassingsgebied(ToepassingsgebiedDto gebied)
        {
            var request = new ToepassingsgebiedRequestMessage()
            {
                Toepassingsgebied = gebied
            };

            // Editing uses the same message shape and single-result rule as adding; only the
            // action name differs.
            var response = Post<ToepassingsgebiedRequestMessage, ToepassingsgebiedResponseMessage>("Toepassingsgebied", "EditToepassingsgebied", request);
            if (response.Toepassingsgebieden is null) 
                throw new Exception("Onverwachte fout opgetreden");
            if (response.Toepassingsgebieden.Count != 1)
                throw new Exception("Onverwachte fout opgetreden");

            return response.Toepassingsgebieden.First();
        }

        public ToepassingsgebiedDto AddVerantwoordelijkheid(ToepassingsgebiedDto gebied, VerantwoordelijkheidDto regel)
        {
            // Only the Id of each DTO is sent, under the keys gebiedId and regelId. Their other
            // fields are ignored, and a null gebied or regel throws NullReferenceException before
            // any call is made.
            var parameters = new Dictionary<string, string>() 
            {
                { "gebiedId", gebied.Id.ToString() },
                { "regelId", regel.Id.ToString() }
            };

            // This change goes through Get, and the one updated area in the response is returned.
            var response = Get<ToepassingsgebiedResponseMessage>("Toepassingsgebied", "AddVerantwoordelijkheid", parameters);
            if (response.Toepassingsgebieden is null) 
                throw new Exception("Onverwachte fout opgetreden");
            if (response.Toepassingsgebieden.Count != 1)
                throw new Exception("Onverwachte fout opgetreden");

            return response.Toepassingsgebieden.First();
        }

        public ToepassingsgebiedDto RemoveVerantwoordelijkheid(ToepassingsgebiedDto gebied, VerantwoordelijkheidDto regel)
        {
            var parameters = new Dictionary<string, string>() 
            {
                { "gebiedId", gebied.Id.ToString() },
                { "regelId", regel.Id.ToString() }
            };

            // Removal mirrors AddVerantwoordelijkheid, with the same keys and the same
            // single-result rule.
            var response = Get<ToepassingsgebiedResponseMessage>("Toepassingsgebied", "RemoveVerantwoordelijkheid", parameters);
            if (response.Toepassingsgebieden is null) 
                throw new Exception("Onverwachte fout opgetreden");
            if (response.Toepassingsgebieden.Count != 1)
                throw new Exception("Onverwachte fout opgetreden");

            return response.Toepassingsgebieden.First();
        }

        public ToepassingsgebiedDto AddBron(int toepassingsgebiedId, int bronId)
        {
            // The Bron methods take raw ids instead of DTOs; for example AddBron(3, 8) sends
            // gebiedId "3" and bronId "8".
            var parameters = new Dictionary<string, string>() 
            {
                { "gebiedId", toepassingsgebiedId.ToString() },
                { "bronId", bronId.ToString() }
            };

            var response = Get<ToepassingsgebiedResponseMessage>("Toepassingsgebied", "AddBron", parameters);
            if (response.Toepassingsgebieden is null) 
                throw new Exception("Onverwachte fout opgetreden");
            if (response.Toepassingsgebieden.Count != 1)
                throw new Exception("Onverwachte fout opgetreden");

            return response.Toepassingsgebieden.First();
        }
        
        public ToepassingsgebiedDto RemoveBron(int toepassingsgebiedId, int bronId)
        {
            var parameters = new Dictionary<string, string>() 
            {
                { "gebiedId", toepassingsgebiedId.ToString() },
                { "bronId", bronId.ToString() }
            };

            // As with AddBron, exactly one updated area must come back.
            var response = Get<ToepassingsgebiedResponseMessage>("Toepassingsgebied", "RemoveBron", parameters);
            if (response.Toepassingsgebieden is null) 
                throw new Exception("Onverwachte fout opgetreden");
            if (response.Toepassingsgebieden.Count != 1)
                throw new Exception("Onverwachte fout opgetreden");

            return response.Toepassingsgebieden.First();
        }

        public ICollection<VoorbeeldRolDto> GetVoorbeeldRollenByGebiedId(int gebiedId)
        {
            var parameters = new Dictionary<string, string>() 
            {
                { "gebiedId", gebiedId.ToString() }
            };
            
            // The roles are read from VoorbeeldRollen, not from Toepassingsgebieden, of the same
            // response type, and an empty list is returned unchanged.
            var response = Get<ToepassingsgebiedResponseMessage>("Toepassingsgebied", "GetVoorbeeldRollenByGebiedId", parameters);
            if (response.VoorbeeldRollen is null) 
                throw new Exception("Onverwachte fout opgetreden.");

            return response.VoorbeeldRollen;
        }

        public VoorbeeldRolDto AddVoorbeeldRol(VoorbeeldRolDto rol)
        {
            // Only VoorbeeldRol is set on the request, so Toepassingsgebied stays at its default.
            var request = new ToepassingsgebiedRequestMessage();
            request.VoorbeeldRol = rol; 
            var response = Post<ToepassingsgebiedRequestMessage, ToepassingsgebiedResponseMessage>("Toepassingsgebied", "AddVoorbeeldRol", request);
            if (response.VoorbeeldRollen is null) 
                throw new Exception("Onverwachte fout opgetreden.");
            if (response.VoorbeeldRollen.Count != 1)
                throw new Exception("Onverwachte fout opgetreden.");
            
            // The single VoorbeeldRollen element is returned, so the result comes from the
            // response and not from the rol that was passed in.
            return response.VoorbeeldRollen.First();
        }

        public VoorbeeldRolDto EditVoorbeeldRol(VoorbeeldRolDto rol)
        {
            var request = new ToepassingsgebiedRequestMessage();
            request.VoorbeeldRol = rol; 
            // Editing uses the same message and single-result rule as AddVoorbeeldRol; only the
            // action name differs.
            var response = Post<ToepassingsgebiedRequestMessage, ToepassingsgebiedResponseMessage>("Toepassingsgebied", "EditVoorbeeldRol", request);
            if (response.VoorbeeldRollen is null) 
                throw new Exception("Onverwachte fout opgetreden.");
            if (response.VoorbeeldRollen.Count != 1)
                throw new Exception("Onverwachte fout opgetreden.");
            
            return response.VoorbeeldRollen.First();
        }

        public void DeleteVoorbeeldRol(VoorbeeldRolDto rol)
        {
            var parameters = new Dictionary<string, string>() 
            {
                { "voorbeeldRolId", rol.Id.ToString() }
            };
            // Only the role's Id is sent, as voorbeeldRolId, and the method returns without
            // reading any collection from the response.
            Get<ToepassingsgebiedResponseMessage>("Toepassingsgebied", "DeleteVoorbeeldRol", parameters);
        }
    }
}
