/*
 * Exercises each back-end proxy once against the server that StandInFixture starts, resolving it
 * from the fixture's shared container so every call carries user u1's token. All classes in the
 * StandIn collection share that one server, so data added by one test stays visible to the others.
 * Lists are therefore checked with Subset and Contains, and exact counts are used only for items a
 * test created itself or for data the server holds from the start. Each test adds its own items
 * and follows their Ids through the get, list and edit calls.
 */
using Landarel.Dto;

namespace Landarel.ServiceProxy.Tests
{
    /// <summary>
    /// One test a proxy of the back-end API, each through the stand-in as a front end calls it.
    /// </summary>
    [Collection("StandIn")]
    public class BackEndJobTests(StandInFixture standIn)
    {
        [Fact]
        public void Abonnement_AddListGetCurrentEdit()
        {
            var service = standIn.Get<AbonnementService>();

            // Both DTOs are empty, so they carry the same Id. The Ids can only differ if the proxy
            // returns the object the server saved rather than the one it was given.
            var first = service.AddAbonnement(new AbonnementDto());
            var second = service.AddAbonnement(new AbonnementDto());

            Assert.NotEqual(first.Id, second.Id);
            // Assert.Subset(superset, subset) passes when both new Ids appear in the full list,
            // whatever other tests have added.
            Assert.Subset(service.GetAll().Select(a => a.Id).ToHashSet(), new HashSet<int> { first.Id, second.Id });
            Assert.Equal(first.Id, service.GetById(first.Id).Id);
            // The most recently added item, second here, is expected as the current one. The ! is
            // needed because this proxy can answer null, as RuleTests shows.
            Assert.Equal(second.Id, service.GetHuidigeAbonnement()!.Id);
            Assert.Equal(first.Id, service.EditAbonnement(first).Id);
        }

        [Fact]
        public void Analyse_GapAnalyseAndStatusForTwoDomains()
        {
            var service = standIn.Get<AnalyseService>();

            // Two ids go in, so both calls must answer one entry for each of them.
            Assert.Equal(2, service.GapAnalyse(1, new[] { 1, 2 }, true).Count);
            Assert.Equal(2, service.GetStatus(1, new[] { 1, 2 }).Count);
        }

        [Fact]
        public void AuditTrail_ObjectTypesAndRecordsOfAnEditedItem()
        {
            // The lower time bound is taken a minute before the add and the edit, so both fall
            // inside it. The Bron is new, so exactly those two records are expected for its Id.
            var van = DateTime.Now.AddMinutes(-1);
            var bronService = standIn.Get<BronService>();
            var bron = bronService.Edit(bronService.Add(new BronDto()));
            var service = standIn.Get<AuditTrailService>();

            Assert.Contains("Bron", service.GetObjectTypes());
            Assert.Equal(2, service.Get(new[] { "Bron" }, bron.Id.ToString(), van).Count);
        }

        [Fact]
        public void Bedrijf_ListGetUpdate()
        {
            var service = standIn.Get<BedrijfService>();

            // This rests on the server already holding a company with Id 2, since nothing here
            // adds one.
            Assert.Contains(2, service.GetAll().Select(b => b.Id));
            Assert.Equal(2, service.GetBedrijfById(2).Id);
            Assert.Equal(2, service.Update(new BedrijfDto { Id = 2 }).Id);
        }

        [Fact]
        public void Beheer_UseCasesAndDashboard()
        {
            var service = standIn.Get<BeheerService>();

            // The server must start with two use cases, because the assertion counts them exactly.
            Assert.Equal(2, service.GetAllUseCases().Count);
            Assert.NotEmpty(service.GetDashboardData());
        }

        [Fact]
        public void Bron_AddTwoListEdit()
        {
            var service = standIn.Get<BronService>();

            var first = service.Add(new BronDto());
            var second = service.Add(new BronDto());

            Assert.Subset(service.GetAll().Select(b => b.Id).ToHashSet(), new HashSet<int> { first.Id, second.Id });
            Assert.Equal(second.Id, service.Edit(second).Id);
        }

        [Fact]
        public void Contract_RegisterListGet()
        {
            var service = standIn.Get<ContractService>();

            // The contract, company and employee are all empty DTOs, and only the Id the server
            // assigns is followed.
            var contract = service.RegistreerNieuw(new ContractDto(), new BedrijfDto(), new MedewerkerDto());

            Assert.Contains(contract.Id, service.GetAll().Select(c => c.Id));
            Assert.Equal(contract.Id, service.GetById(contract.Id).Id);
        }

        [Fact]
        public void ExportImport_ExportUploadAndImport()
        {
            var gebieden = standIn.Get<ToepassingsgebiedService>();
            var service = standIn.Get<ExportImportService>();
            var gebied = gebieden.AddToepassingsgebied(new ToepassingsgebiedDto());
            // The file name carries the new area's Id, so parallel runs with different areas do
            // not share a file.
            var bestand = Path.Combine(Path.GetTempPath(), $"toepassingsgebied-{gebied.Id}.json");
            File.WriteAllText(bestand, service.ExportToepassingsgebied(gebied.Id));
            // The reference that UploadVoorImport returns is reused by all four Import calls
            // below.
            var importRef = service.UploadVoorImport(bestand);
            // Opening with FileShare.None throws if the upload still holds the file, so this
            // checks that the upload released it.
            File.Open(bestand, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

            // Order matters. The unchanged area imports to an empty list. After AddBron changes
            // the stored area, the same reference gives one entry, again one with true, and then
            // empty.
            Assert.Empty(service.Import(importRef));
            gebieden.AddBron(gebied.Id, 5);
            Assert.Single(service.Import(importRef));
            Assert.Single(service.Import(importRef, true));
            Assert.Empty(service.Import(importRef));
        }

        [Fact]
        public void Security_EmployeeAndTheMatrixOfItsRoles()
        {
            var service = standIn.Get<SecurityService>();

            Assert.Equal(new[] { 1 }, service.GetMedewerker().RolIds);
            // The private field is read by reflection after GetMedewerker has run. Its name lives
            // only in this string, so renaming the field fails this test at run time, not at
            // build.
            var matrix = (AutorisatieMatrixDto)typeof(SecurityService).GetField("_autorisatiematrix", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(service)!;
            Assert.Equal(2, matrix.UseCases.Count);
            Assert.Equal(1, Assert.Single(matrix.Rollen).Id);
            Assert.Equal(1, Assert.Single(matrix.Autorisaties).RolId);
        }

        [Fact]
        public void TekstregelCriteria_AddListKlantvragenEdit()
        {
            var service = standIn.Get<TekstregelCriteriaService>();

            var criterium = service.AddCriterium(new TekstregelCriteriumDto());

            Assert.Contains(criterium.Id, service.GetAll().Select(c => c.Id));
            // One new criterium is expected in both the general list and the Klantvragen list.
            Assert.Contains(criterium.Id, service.GetKlantvragen().Select(c => c.Id));
            Assert.Equal(criterium.Id, service.EditCriterium(criterium).Id);
        }

        [Fact]
        public void Toepassingsgebied_LinksAndExampleRoles()
        {
            var service = standIn.Get<ToepassingsgebiedService>();
            var gebied = service.AddToepassingsgebied(new ToepassingsgebiedDto());

            Assert.Contains(gebied.Id, service.GetAll().Select(g => g.Id));
            Assert.Equal(gebied.Id, service.EditToepassingsgebied(service.GetById(gebied.Id)).Id);
            // The link calls answer the area itself, so each is checked by its Id. The Ids 3 and 4
            // are sent as they stand.
            Assert.Equal(gebied.Id, service.AddVerantwoordelijkheid(gebied, new VerantwoordelijkheidDto { Id = 3 }).Id);
            Assert.Equal(gebied.Id, service.RemoveVerantwoordelijkheid(gebied, new VerantwoordelijkheidDto { Id = 3 }).Id);
            Assert.Equal(gebied.Id, service.AddBron(gebied.Id, 4).Id);
            Assert.Equal(gebied.Id, service.RemoveBron(gebied.Id, 4).Id);

            var rol = service.AddVoorbeeldRol(new VoorbeeldRolDto { ToepassingsgebiedId = gebied.Id });
            service.AddVoorbeeldRol(new VoorbeeldRolDto { ToepassingsgebiedId = gebied.Id });
            // The area is fresh, so exactly the two roles added here count. After deleting one, a
            // single role remains.
            Assert.Equal(2, service.GetVoorbeeldRollenByGebiedId(gebied.Id).Count);
            Assert.Equal(rol.Id, service.EditVoorbeeldRol(rol).Id);
            service.DeleteVoorbeeldRol(rol);
            Assert.Single(service.GetVoorbeeldRollenByGebiedId(gebied.Id));
        }
    }
}
