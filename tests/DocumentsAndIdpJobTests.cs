/*
 * Exercises the Documents proxies and the identity-provider proxies once each against the
 * fixture's server. The Documents tests add their own item and follow its Id through list, get and
 * edit. The identity-provider tests only read, so they rest on data the server holds from the
 * start: two API scopes, two roles and the users u1 and u2, where u1 has a single role and is
 * found by its e-mail.
 */
using Landarel.Dto.Documents.Data;
using Landarel.Dto.Documents.Model;
using Landarel.Dto.Documents.Templates;
using Landarel.Dto.IDP;
using Landarel.ServiceProxy.Documents;
using Landarel.ServiceProxy.IDP;

namespace Landarel.ServiceProxy.Tests
{
    /// <summary>
    /// One test a proxy of Documents and of the identity provider, each through the stand-in.
    /// </summary>
    [Collection("StandIn")]
    public class DocumentsAndIdpJobTests(StandInFixture standIn)
    {
        [Fact]
        public void DataModel_AddListGetEdit()
        {
            var service = standIn.Get<DataModelService>();

            var model = service.AddDataModel(new DataModelDto());

            Assert.Contains(model.Id, service.GetAll().Select(m => m.Id));
            Assert.Equal(model.Id, service.GetById(model.Id).Id);
            Assert.Equal(model.Id, service.EditDataModel(model).Id);
        }

        [Fact]
        public void DataSet_AddListGetEdit()
        {
            var service = standIn.Get<DataSetService>();

            var dataSet = service.AddDataSet(new DataSetDto());

            Assert.Contains(dataSet.Id, service.GetAll().Select(d => d.Id));
            Assert.Equal(dataSet.Id, service.GetById(dataSet.Id).Id);
            Assert.Equal(dataSet.Id, service.EditDataSet(dataSet).Id);
        }

        [Fact]
        public void Template_AddListGetEditAndGetByIds()
        {
            var service = standIn.Get<TemplateService>();

            var first = service.AddTemplate(new TemplateDto());
            // A second template is needed so that GetByIds is asked for more than one.
            var second = service.AddTemplate(new TemplateDto());

            Assert.Contains(first.Id, service.GetAll().Select(t => t.Id));
            Assert.Equal(first.Id, service.GetById(first.Id).Id);
            Assert.Equal(first.Id, service.EditTemplate(first).Id);
            // Assert.Equal compares sequences in order, so the templates must come back in the
            // order of the Ids requested.
            Assert.Equal(new[] { first.Id, second.Id }, service.GetByIds(new[] { first.Id, second.Id }).Select(t => t.Id));
        }

        [Fact]
        public void ApiScope_All()
        {
            Assert.Equal(2, standIn.Get<ApiScopeService>().GetAll().Count);
        }

        [Fact]
        public void Client_AddGetEdit()
        {
            var service = standIn.Get<ClientService>();

            var client = service.Add(new ClientDto());

            // Client Ids are strings, unlike the integer Ids of the Documents items.
            Assert.Contains(client.Id, service.GetAll().Select(c => c.Id));
            Assert.Equal(client.Id, service.GetById(client.Id).Id);
            Assert.Equal(client.Id, service.Edit(client).Id);
        }

        [Fact]
        public void Role_AllAndByUser()
        {
            var service = standIn.Get<RoleService>();

            Assert.Equal(2, service.GetAll().Count);
            // u1 is expected to hold exactly one of the two roles.
            Assert.Single(service.GetByUserId("u1"));
        }

        [Fact]
        public void User_AllByIdByEmail()
        {
            var service = standIn.Get<UserService>();

            Assert.Equal(2, service.GetAll().Count);
            Assert.Equal("u2", service.GetById("u2").Id);
            // Lookup by e-mail must resolve to u1, the same user the fixture signs in.
            Assert.Equal("u1", service.GetByEmail("jan@example.nl").Id);
        }
    }
}
