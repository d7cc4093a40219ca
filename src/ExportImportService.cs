/*
 * Moves toepassingsgebied data in and out through the "ExportImport" controller.
 * ExportToepassingsgebied returns the raw response body, and UploadVoorImport sends a local file
 * as multipart form data and returns the Ref from the parsed reply. Import posts such a reference
 * with the doorvoeren flag and returns the Wijziging list. The methods block on tasks with
 * .Result, so each one is synchronous for its caller.
 */
using Duende.AccessTokenManagement.OpenIdConnect;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using Landarel.Dto;
using Landarel.Dto.Messages;
using Landarel.Framework;
using System.Net.Http.Headers;
using System.Text.Json;

namespace Landarel.ServiceProxy
{
    public class ExportImportService : LandarelApiService
    {
        public ExportImportService(HttpClient client, AuthenticationStateProvider authenticationStateProvider, IUserTokenManagementService tokenManagementService, ILogger<ExportImportService> logger)
            : base(client, authenticationStateProvider, tokenManagementService, logger)
        { }

        public string ExportToepassingsgebied(int id)
        {
            var prms = new Dictionary<string, string>();
            prms["id"] = id.ToString();
            // Uses the untyped Get on a URI from GetUri, so the HttpResponseMessage is checked by
            // hand instead of being deserialized into a message.
            var res = Get(GetUri("ExportImport", "ExportToepassingsgebied", prms));
            // A failed status throws with the reason phrase when that is not blank, and otherwise
            // with the generic export message.
            if (!res.IsSuccessStatusCode)
                throw new Exception(String.IsNullOrWhiteSpace(res.ReasonPhrase) ? "Onbekende fout bij exporteren van toepassingsgebied." : res.ReasonPhrase);
            var export = res.Content.ReadAsStringAsync().Result;
            if (String.IsNullOrWhiteSpace(export))
                throw new Exception("Onbekende fout bij exporteren van toepassingsgebied.");

            return export;
        }

        public ICollection<ImportResponseMessage.Wijziging> Import(string importRef, bool doorvoeren = false)
        {
            var req = new ImportRequestMessage() { Ref = importRef, Doorvoeren = doorvoeren };
            var res = Post<ImportRequestMessage, ImportResponseMessage>("ExportImport", "Import", req);

            if (res.Wijzigingslijst is null)
                throw new Exception("Onbekende fout opgetreden.");

            return res.Wijzigingslijst;
        }

        public string UploadVoorImport(string localFilePath)
        {
            if (!File.Exists(localFilePath))
                throw new Exception("Bestand niet gevonden.");
            // Builds the multipart body with a 10-character alphanumeric boundary.
            // Disposing the content also disposes the file content and closes the file stream.
            using var content = new MultipartFormDataContent(RandomGenerator.AlphaNum(10));
            if (content.Headers.ContentType is not null) content.Headers.ContentType.MediaType = "multipart/form-data";

            //Create file from stream
            var file = new StreamContent(new FileStream(localFilePath, FileMode.Open), 1024 * 10);
            var filename = Path.GetFileName(localFilePath);
            // The file name serves as both the form field name and the file name; for example
            // "/tmp/export.json" gives "export.json" for both.
            content.Add(file, filename, filename);

            using var res = PostMultipartFormData("ExportImport", "UploadVoorImport", content).Result;
            if (!res.IsSuccessStatusCode)
                throw new Exception("Onbekende fout opgetreden.");
            var json = res.Content.ReadAsStringAsync().Result;

            // Case-insensitive matching lets JSON properties such as ref or isSucceeded bind to
            // Ref and IsSucceeded.
            var message = JsonSerializer.Deserialize<ImportResponseMessage>(json, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            });

            if (message is null)
                throw new Exception("Onbekende fout opgetreden.");

            // A success flag without a non-blank Ref is still treated as failure; the first server
            // error message is used when there is one.
            if (!message.IsSucceeded || String.IsNullOrWhiteSpace(message.Ref))
                throw new Exception(message.ErrorMessages.FirstOrDefault() ?? "Onbekende fout opgetreden.");

            return message.Ref;
        }
    }
}
