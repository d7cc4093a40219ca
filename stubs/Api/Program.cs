// Stand-in for the two servers that these machines lack: the back-end API, served under /api/, and
// the identity provider's API, served under /idp/. It keeps what it is sent in memory, as JSON, a
// list per kind, starting from seed.json (the setting Seed may point at another file), and answers
// the response messages that the proxies of src/ read. A request needs a Bearer token; the token
// itself is not checked, as no sign-in service is rebuilt.
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

var seed = JsonNode.Parse(File.ReadAllText(app.Configuration["Seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json")))!;
var gate = new object();
var audit = new JsonArray();
var uploads = new Dictionary<string, string>();

// Each stored kind with the name of its item in a request and of its list in a response.
var kinds = new Dictionary<string, (string Item, string List)>
{
    ["Abonnement"] = ("abonnement", "abonnementen"),
    ["Bedrijf"] = ("bedrijf", "bedrijven"),
    ["Bron"] = ("bron", "bronnen"),
    ["Contract"] = ("contract", "contracten"),
    ["DataModel"] = ("dataModel", "dataModels"),
    ["DataSet"] = ("dataSet", "dataSets"),
    ["Template"] = ("template", "templates"),
    ["TekstregelCriteria"] = ("criterium", "criteria"),
    ["Toepassingsgebied"] = ("toepassingsgebied", "toepassingsgebieden"),
    ["VoorbeeldRol"] = ("voorbeeldRol", "voorbeeldRollen"),
    ["Client"] = ("client", "clients"),
    ["User"] = ("user", "users"),
    ["Role"] = ("role", "roles"),
    ["ApiScope"] = ("scope", "scopes"),
};
var store = kinds.Keys.ToDictionary(kind => kind, kind => seed[kind]?.DeepClone().AsArray() ?? new JsonArray());

app.Use(async (context, next) =>
{
    var request = context.Request;
    var authorization = request.Headers.Authorization.ToString();
    var hasToken = authorization.StartsWith("Bearer ") && authorization["Bearer ".Length..].Trim().Length > 0;
    Console.WriteLine($"{request.Method} {request.Path}{request.QueryString}{(hasToken ? "" : " -> 401, geen Bearer-token")}");
    if (!hasToken)
    {
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        return;
    }
    await next();
});

foreach (var area in new[] { "api", "idp" })
{
    app.MapMethods($"/{area}/{{controller}}/{{action}}", new[] { "GET", "POST" }, async (string controller, string action, HttpRequest request) =>
    {
        JsonNode? body = null;
        string? upload = null;
        if (request.HasFormContentType)
        {
            var form = await request.ReadFormAsync();
            using var reader = new StreamReader(form.Files[0].OpenReadStream());
            upload = await reader.ReadToEndAsync();
        }
        else if (HttpMethods.IsPost(request.Method))
        {
            body = await JsonNode.ParseAsync(request.Body);
        }

        lock (gate)
        {
            return Answer(controller, action, request.Query, body, upload);
        }
    });
}

app.Run();

IResult Answer(string controller, string action, IQueryCollection query, JsonNode? body, string? upload)
{
    switch (controller, action)
    {
        case ("Organisatie", "GetHuidigeMedewerker"):
            return Ok(("medewerkers", new JsonArray(seed["Medewerker"]!.DeepClone())));
        case ("Organisatie", "GetAutorisatieMatrix"):
            return Ok(("autorisatiematrix", seed["AutorisatieMatrix"]!.DeepClone()));
        case ("Organisatie", "IsUseCaseToegestaan"):
            var rolIds = seed["Medewerker"]!["rolIds"]!.AsArray().Select(Text).ToList();
            var toegestaan = seed["AutorisatieMatrix"]!["autorisaties"]!.AsArray()
                .Any(a => rolIds.Contains(Text(a!["rolId"])) && Text(a["useCaseId"]) == query["useCaseId"]);
            return toegestaan ? Ok() : Refuse("U heeft geen toegang tot deze functie.");
        case ("Beheer", "GetAllUseCases"):
            return Ok(("useCases", seed["AutorisatieMatrix"]!["useCases"]!.DeepClone()));
        case ("Beheer", "GetDashboardData"):
            return Ok(("dashboardData", Copy(store.Select(s => new JsonObject { ["naam"] = s.Key, ["aantal"] = s.Value.Count }))));
        case ("AuditTrail", "GetObjectTypes"):
            return Ok(("objectTypes", Copy(audit.Select(r => Text(r!["objectType"])).Distinct().Select(t => JsonValue.Create(t)))));
        case ("AuditTrail", "Get"):
            var objectTypen = body!["objectTypen"]!.AsArray().Select(Text).ToList();
            var van = (DateTime?)body["van"];
            var tm = (DateTime?)body["tm"];
            return Ok(("auditTrail", Copy(audit.Where(r => objectTypen.Contains(Text(r!["objectType"]))
                && Text(r["objectId"]) == Text(body["objectId"])
                && (van is null || (DateTime)r["tijdstip"]! >= van)
                && (tm is null || (DateTime)r["tijdstip"]! <= tm)))));
        case ("Analyse", "GapAnalyse"):
            // The analysis itself is the back end's own; this answers one result a domain.
            return Ok(("resultaten", Copy(body!["toepassingsgebiedIds"]!.AsArray().Select(gebiedId => new JsonObject
            {
                ["bedrijfId"] = body["bedrijfId"]!.DeepClone(),
                ["toepassingsgebiedId"] = gebiedId!.DeepClone(),
                ["herevalueerd"] = body["herevalueren"]!.DeepClone()
            }))));
        case ("ExportImport", "ExportToepassingsgebied"):
            var export = Find("Toepassingsgebied", query["id"]);
            return export is null ? Results.NotFound() : Results.Text(export.ToJsonString(), "application/json");
        case ("ExportImport", "UploadVoorImport"):
            var reference = Guid.NewGuid().ToString("N");
            uploads[reference] = upload!;
            return Ok(("ref", reference));
        case ("ExportImport", "Import"):
            if (!uploads.TryGetValue(Text(body!["ref"]) ?? "", out var bestand))
                return Refuse("Importbestand niet gevonden.");
            var gebied = JsonNode.Parse(bestand)!;
            var bestaand = Find("Toepassingsgebied", Text(gebied["id"]));
            var wijzigingen = new JsonArray();
            if (bestaand is null || !JsonNode.DeepEquals(bestaand, gebied))
            {
                wijzigingen.Add(new JsonObject { ["soort"] = bestaand is null ? "Nieuw" : "Gewijzigd", ["toepassingsgebiedId"] = gebied["id"]!.DeepClone() });
                if ((bool)body["doorvoeren"]!)
                    Save("Toepassingsgebied", gebied, bestaand);
            }
            return Ok(("ref", body["ref"]!.DeepClone()), ("wijzigingslijst", wijzigingen));
        case ("Abonnement", "GetHuidigeAbonnement"):
            return Ok(("abonnementen", Copy(store["Abonnement"].TakeLast(1))));
        case ("Contract", "RegistreerNieuw"):
            Save("Bedrijf", body!["bedrijf"]!, null);
            return Ok(("contracten", new JsonArray(Save("Contract", body["contract"]!, null))));
        case ("Template", "GetByIds"):
            var ids = body!["ids"]!.AsArray().Select(Text).ToList();
            return Ok(("templates", Copy(store["Template"].Where(t => ids.Contains(Text(t!["id"]))))));
        case ("TekstregelCriteria", "GetKlantvragen"):
            return Ok(("criteria", Copy(store["TekstregelCriteria"])));
        case ("Toepassingsgebied", "AddVerantwoordelijkheid" or "RemoveVerantwoordelijkheid" or "AddBron" or "RemoveBron"):
            var (lijst, sleutel) = action.EndsWith("Bron") ? ("bronIds", "bronId") : ("verantwoordelijkheidIds", "regelId");
            var domein = Find("Toepassingsgebied", query["gebiedId"]);
            if (domein is null)
                return Refuse("Toepassingsgebied niet gevonden.");
            var gekoppeld = (domein[lijst] ??= new JsonArray()).AsArray();
            var koppelId = int.Parse(query[sleutel].ToString());
            foreach (var oud in gekoppeld.Where(g => (int)g! == koppelId).ToList())
                gekoppeld.Remove(oud);
            if (action.StartsWith("Add"))
                gekoppeld.Add(koppelId);
            Record("Toepassingsgebied", domein);
            return Ok(("toepassingsgebieden", new JsonArray(domein.DeepClone())));
        case ("Toepassingsgebied", "GetVoorbeeldRollenByGebiedId"):
            return Ok(("voorbeeldRollen", Copy(store["VoorbeeldRol"].Where(r => Text(r!["toepassingsgebiedId"]) == query["gebiedId"]))));
        case ("Toepassingsgebied", "DeleteVoorbeeldRol"):
            var rol = Find("VoorbeeldRol", query["voorbeeldRolId"]);
            if (rol is null)
                return Refuse("Voorbeeldrol niet gevonden.");
            store["VoorbeeldRol"].Remove(rol);
            Record("VoorbeeldRol", rol);
            return Ok(("voorbeeldRollen", new JsonArray()));
        case ("Role", "GetByUserId"):
            var rollen = (Find("User", query["userId"])?["roles"]?.AsArray() ?? new JsonArray()).Select(Text).ToList();
            return Ok(("roles", Copy(store["Role"].Where(r => rollen.Contains(Text(r!["name"]))))));
        case ("User", "GetByEmail"):
            return Ok(("users", Copy(store["User"].Where(u => Text(u!["email"]) == query["email"]))));
    }

    // What every stored kind does alike: list, get by id, add and edit.
    var kind = action.Contains("VoorbeeldRol") ? "VoorbeeldRol" : controller;
    if (!kinds.TryGetValue(kind, out var names))
        return Results.NotFound();
    if (action == "GetAll")
        return Ok((names.List, Copy(store[kind])));
    if (action.StartsWith("Get") && action.EndsWith("ById"))
        return Ok((names.List, Copy(store[kind].Where(i => Text(i!["id"]) == (query.ContainsKey("id") ? query["id"] : query["bedrijfId"])))));
    if (action.StartsWith("Add"))
        return Ok((names.List, new JsonArray(Save(kind, body![names.Item]!, null))));
    if (action.StartsWith("Edit") || action == "Update")
    {
        var item = body![names.Item]!;
        var existing = Find(kind, Text(item["id"]));
        if (existing is null)
            return Refuse($"{kind} niet gevonden.");
        return Ok((names.List, new JsonArray(Save(kind, item, existing))));
    }
    return Results.NotFound();
}

// A new item is stored under the next id (a string where the item's id is one), an existing one
// is replaced; either is recorded in the audit trail and answered as stored.
JsonNode Save(string kind, JsonNode item, JsonNode? existing)
{
    var stored = item.DeepClone();
    if (existing is null)
    {
        var next = store[kind].Select(i => int.TryParse(Text(i!["id"]), out var n) ? n : 0).DefaultIfEmpty().Max() + 1;
        stored["id"] = item["id"]?.GetValueKind() == JsonValueKind.String ? JsonValue.Create(next.ToString()) : JsonValue.Create(next);
        store[kind].Add(stored);
    }
    else
    {
        store[kind][store[kind].IndexOf(existing)] = stored;
    }
    Record(kind, stored);
    return stored.DeepClone();
}

void Record(string kind, JsonNode item)
    => audit.Add(new JsonObject { ["objectType"] = kind, ["objectId"] = Text(item["id"]), ["tijdstip"] = DateTime.Now });

JsonNode? Find(string kind, string? id)
    => store[kind].FirstOrDefault(i => Text(i!["id"]) == id);

string? Text(JsonNode? node)
    => node is JsonValue value && value.TryGetValue<string>(out var text) ? text : node?.ToJsonString();

JsonArray Copy(IEnumerable<JsonNode?> items)
    => new JsonArray(items.Select(i => i?.DeepClone()).ToArray());

IResult Ok(params (string Name, JsonNode? Value)[] lists)
{
    var answer = new JsonObject { ["isSucceeded"] = true, ["errorMessages"] = new JsonArray() };
    foreach (var (name, value) in lists)
        answer[name] = value;
    return Results.Text(answer.ToJsonString(), "application/json");
}

IResult Refuse(string message)
    => Results.Text(new JsonObject { ["isSucceeded"] = false, ["errorMessages"] = new JsonArray(JsonValue.Create(message)) }.ToJsonString(), "application/json");
