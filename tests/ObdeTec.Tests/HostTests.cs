// The start: the app, launched through the phone stand-in against the backend stand-in.
using Xunit;

namespace ObdeTec.Tests
{
    public class HostTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public HostTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void A_new_phone_starts_on_the_terms_page()
        {
            using (var phone = new HostDriver(server.Url))
            {
                string screen = phone.WaitFor("/ TermConditionsAcceptPage");
                Assert.StartsWith("[screen] FormsActivity", screen);
                Assert.Contains("checkbox checkTerms [ ]", screen);
                Assert.Contains("button acceptButton \"Accept All\"", screen);
            }
        }
    }
}
