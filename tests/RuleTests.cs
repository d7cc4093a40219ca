/*
 * Checks behaviour shared by the proxies: the request address and its bearer header, how refusals
 * and odd answers become exceptions, how missing lists and default parameters are handled, and
 * when the security proxy retries. Answers the fixture's server never gives come from a separate
 * container built by Proxy, whose clients all answer through one FixedAnswerHandler.
 */
using System.Net;
using Landarel.Dto;
using Landarel.Dto.Documents.Model;
using Landarel.ServiceProxy.Documents;
using Landarel.ServiceProxy.IDP;
using Microsoft.Extensions.DependencyInjection;

namespace Landarel.ServiceProxy.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the proxies' jobs rest on.
    /// </summary>
    [Collection("StandIn")]
    public class RuleTests(StandInFixture standIn)
    {
        /// <summary>
        /// A success reply with no payload, used to drive the paths where the expected data is
        /// missing.
        /// </summary>
        private const string Succeeded = """{"isSucceeded":true,"errorMessages":[]}""";
        /// <summary>
        /// These hosts are never contacted, because FixedAnswerHandler answers before any
        /// connection is made.
        /// </summary>
        private static readonly Dictionary<string, string?> Addresses = new() { ["APIs:Landarel"] = "http://backend.test/api/", ["APIs:IDP"] = "http://idp.test/idp/" };

        /// <summary>
        /// Each call builds a new container with u1 and its token stored. A handler whose Body was
        /// changed therefore serves the next proxy built.
        /// </summary>
        private static T Proxy<T>(FixedAnswerHandler handler) where T : notnull
            => StandInFixture.Container(Addresses, StandInFixture.User("u1"), handler).GetRequiredService<T>();

        /// <summary>
        /// Assert.Throws&lt;Exception&gt; needs exactly Exception, not a subclass, and the message
        /// is returned for comparison.
        /// </summary>
        private static string Fails<T>(HttpStatusCode status, string body, Action<T> call) where T : notnull
            => Assert.Throws<Exception>(() => call(Proxy<T>(new FixedAnswerHandler(status, body)))).Message;

        [Fact]
        public void Calls_CarryTheSignedInUsersTokenToServiceAndMethod()
        {
            var handler = new FixedAnswerHandler(HttpStatusCode.OK, Succeeded);
            Proxy<BronService>(handler).GetAll(3);

            // The expected URI is the APIs:Landarel base, then the service and method names. The
            // unset bedrijfId is still sent as 0, unlike TekstregelCriteria below.
            Assert.Equal("http://backend.test/api/Bron/GetAll?toepassingsgebiedId=3&bedrijfId=0", handler.LastRequest!.RequestUri!.ToString());
            Assert.Equal($"Bearer {StandInFixture.Token}", handler.LastRequest.Headers.Authorization!.ToString());

            var zonderToken = StandInFixture.Container(standIn.Settings, StandInFixture.User("u1"), withToken: false).GetRequiredService<BronService>();
            // Without a stored token the server answers 401. It surfaces inside an
            // AggregateException, the kind a blocking wait on a task throws.
            var refused = Assert.Throws<AggregateException>(() => zonderToken.GetAll());
            Assert.Equal(HttpStatusCode.Unauthorized, Assert.IsType<HttpRequestException>(refused.InnerException).StatusCode);
        }

        [Fact]
        public void RefusedMessage_ThrowsTheServersFirstMessage()
        {
            // 999999 is an Id the server does not hold. The proxy throws the server's own message.
            Assert.Equal("Toepassingsgebied niet gevonden.", Assert.Throws<Exception>(() => standIn.Get<ToepassingsgebiedService>().AddBron(999999, 1)).Message);
            Assert.Equal("Bron niet gevonden.", Assert.Throws<Exception>(() => standIn.Get<BronService>().Edit(new BronDto { Id = 999999 })).Message);
        }

        [Fact]
        public void UnexpectedAnswers_ThrowTheProxysOwnText()
        {
            // Three texts separate three cases: a non-success status, a success reply with no
            // payload, and a data-model list holding Id 1 twice. The last shows that GetById needs
            // exactly one match.
            Assert.Equal("Onbekende fout opgetreden.", Fails<BronService>(HttpStatusCode.InternalServerError, Succeeded, s => s.Add(new BronDto())));
            Assert.Equal("Onverwachte fout opgetreden.", Fails<AbonnementService>(HttpStatusCode.OK, Succeeded, s => s.AddAbonnement(new AbonnementDto())));
            Assert.Equal("Datamodel niet gevonden.", Fails<DataModelService>(HttpStatusCode.OK, """{"isSucceeded":true,"dataModels":[{"id":1},{"id":1}]}""", s => s.GetById(1)));
        }

        [Fact]
        public void Exceptions_MissingListsAndSeveralClients()
        {
            var handler = new FixedAnswerHandler(HttpStatusCode.OK, Succeeded);
            // A missing list becomes an empty list, and a missing current abonnement becomes null.
            Assert.Empty(Proxy<BronService>(handler).GetAll());
            Assert.Null(Proxy<AbonnementService>(handler).GetHuidigeAbonnement());

            handler.Body = """{"isSucceeded":true,"clients":[{"id":"a"},{"id":"b"}]}""";
            // Several clients are accepted as long as the requested Id matches one of them. An
            // empty list gives the not-found text.
            Assert.Equal("a", Proxy<ClientService>(handler).GetById("a").Id);
            Assert.Equal("Client niet gevonden.", Fails<ClientService>(HttpStatusCode.OK, """{"isSucceeded":true,"clients":[]}""", s => s.GetById("x")));
        }

        [Fact]
        public void TekstregelCriteria_LeavesDefaultsOutOfTheQuery()
        {
            var handler = new FixedAnswerHandler(HttpStatusCode.OK, """{"isSucceeded":true,"criteria":[]}""");
            var service = Proxy<TekstregelCriteriaService>(handler);

            service.GetAll();
            // With default arguments no query is sent at all. Given values are sent, with the bool
            // written as True.
            Assert.Equal("", handler.LastRequest!.RequestUri!.Query);
            service.GetAll(5, true);
            Assert.Equal("?toepassingsgebiedId=5&negeerTpgParameter=True", handler.LastRequest!.RequestUri!.Query);
        }

        [Fact]
        public void Security_UseCaseFalseWhenRefusedOrFailing()
        {
            // For u1 the server allows use case 1 but not 2. Without a token the answer is false
            // rather than an exception.
            Assert.True(standIn.Get<SecurityService>().IsUseCaseToegestaan((UseCaseId)1));
            Assert.False(standIn.Get<SecurityService>().IsUseCaseToegestaan((UseCaseId)2));
            var zonderToken = StandInFixture.Container(standIn.Settings, StandInFixture.User("u1"), withToken: false);
            Assert.False(zonderToken.GetRequiredService<SecurityService>().IsUseCaseToegestaan((UseCaseId)1));
        }

        [Fact]
        public void Security_FailedInitIsTriedAgain()
        {
            var handler = new FixedAnswerHandler(HttpStatusCode.OK, """{"isSucceeded":true,"medewerkers":[]}""");
            var service = Proxy<SecurityService>(handler);

            // An empty employee list fails the first call. The same instance succeeds once the
            // body is valid, so a failed start is not kept.
            Assert.Equal("Onverwachte fout opgetreden.", Assert.Throws<Exception>(() => service.GetMedewerker()).Message);
            handler.Body = """{"isSucceeded":true,"medewerkers":[{"rolIds":[2]}],"autorisatiematrix":{}}""";
            Assert.Equal(new[] { 2 }, service.GetMedewerker().RolIds);
        }

        [Fact]
        public void ExportImport_BlankExportAndFailedUploads()
        {
            // A blank export body gives the proxy's own export message.
            Assert.Equal("Onbekende fout bij exporteren van toepassingsgebied.", Fails<ExportImportService>(HttpStatusCode.OK, " ", s => s.ExportToepassingsgebied(1)));
            Assert.Equal("Bestand niet gevonden.", Fails<ExportImportService>(HttpStatusCode.OK, Succeeded, s => s.UploadVoorImport("/geen/bestand.json")));

            // GetTempFileName creates an empty file. The refusal from the server then passes its
            // first error message through unchanged.
            var bestand = Path.GetTempFileName();
            Assert.Equal("Geen geldig bestand.", Fails<ExportImportService>(HttpStatusCode.OK, """{"isSucceeded":false,"errorMessages":["Geen geldig bestand."]}""", s => s.UploadVoorImport(bestand)));
            // Throws if the failed upload left the file open.
            File.Open(bestand, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }
    }
}
