/*
 * Checks that AzureHelper's uploads reach a LocalListener. The uploads are pointed at the listener
 * through the OBDETEC_METRICS_URL and OBDETEC_SERVICE_URL environment variables. Each test starts
 * with a new number and a user UUID saved in the settings. Dispose clears both variables, destroys
 * Service and stops the listener.
 */
using System;
using System.Threading.Tasks;
using BririNix;
using ObdeTec;
using ObdeTec.Data;
using Xunit;

namespace ObdeTec.Tests
{
    public class AzureHelperTests : IDisposable
    {
        readonly LocalListener listener = new LocalListener();

        public AzureHelperTests()
        {
            TestPhone.NewNumber();
            Environment.SetEnvironmentVariable("OBDETEC_METRICS_URL", listener.Url + "/v1/events");
            var settings = ShopAndSaveDatabase.Instance().GetSettings();
            settings.UserUuid = "uuid-42";
            ShopAndSaveDatabase.Instance().SaveSettings(settings);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("OBDETEC_METRICS_URL", null);
            Environment.SetEnvironmentVariable("OBDETEC_SERVICE_URL", null);
            Service.Destroy();
            listener.Dispose();
        }

        [Fact]
        public async Task MetricsStayQueuedUntilTheMetricsServiceTakesThem()
        {
            ClientLog.Instance().RecordMetric("page", "{}");
            ClientLog.Instance().RecordMetric("screen", "{}", Metric.eFlags.RemoteAndMandatory);

            // A 500 reply leaves both metrics in the database; the send after the listener
            // switches to 200 empties the queue.
            listener.Status = 500;
            await AzureHelper.SendMetrics();
            Assert.Equal(2, ObdeTecDatabase.Instance().GetMetrics().Count);

            listener.Status = 200;
            await AzureHelper.SendMetrics();
            Assert.Empty(ObdeTecDatabase.Instance().GetMetrics());
            Assert.Equal("YOUR_ANALYTICS_API_KEY", listener.Requests[1]["Analytics-API-Key"]);
        }

        [Fact]
        public async Task MetaDataIsPostedToTheService()
        {
            Environment.SetEnvironmentVariable("OBDETEC_SERVICE_URL", listener.Url);
            // Service is destroyed before Setup runs, so that Setup starts from the service
            // address set just above.
            Service.Destroy();
            AzureHelper.Setup("Android");
            ClientLog.Instance().RecordMetaData("survey", "{\"amount\":\"83\"}");

            await AzureHelper.SendMetaData();
            // Exactly one request reaches the listener, and it carries the application key header.
            Assert.Equal("YOUR_APPLICATION_KEY", Assert.Single(listener.Requests)["X-ZUMO-APPLICATION"]);
        }
    }
}
