/*
 * Checks the smaller rules the jobs rely on: the stored password's round trip, the host and URL
 * helpers, timer intervals with their fallbacks, error reporting with no listener, and how a
 * failed sign-in reports its cause. Only the last test talks to PaServer; the others use static
 * helpers and state.
 */
using System.Threading.Tasks;
using EigerPcClient.Json;
using EigerPcClient.Managers;
using EigerPcClient.Service;
using EigerPcClient.Utils;
using Xunit;

namespace EigerPcClient.Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    [Collection("PaServer")]
    public class RuleTests
    {
        private readonly ServerFixture server;

        public RuleTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void PasswordEncryptionRoundTripsAndKeepsEmptyInputEmpty()
        {
            var stored = SecurityManager.Encryption("pass1234");

            Assert.NotEqual("pass1234", stored);
            Assert.Equal("pass1234", SecurityManager.Composite(stored));
            // An empty password stays empty when stored, but decoding an empty value gives null,
            // not an empty string.
            Assert.Equal(string.Empty, SecurityManager.Encryption(""));
            Assert.Null(SecurityManager.Composite(""));
        }

        [Fact]
        public void HostInputRules()
        {
            // IsUrl needs a scheme, IsSSL matches only lower-case https, and CreateUrl takes the
            // scheme either as an SSL flag or as its name.
            Assert.True(CommonHelper.IsUrl("https://pbx.example.com:8443/front/login"));
            Assert.False(CommonHelper.IsUrl("pbx.example.com:8443"));
            Assert.True(CommonHelper.IsSSL("https"));
            Assert.False(CommonHelper.IsSSL("http"));
            Assert.False(CommonHelper.IsSSL("HTTPS"));
            Assert.Equal("https://pbx.example.com:8443", CommonHelper.CreateUrl(true, "pbx.example.com:8443"));
            Assert.Equal("http://pbx.example.com", CommonHelper.CreateUrl(false, "pbx.example.com"));
            Assert.Equal("http://pbx.example.com", CommonHelper.CreateUrl("http", "pbx.example.com"));
        }

        [Fact]
        public void TimerIntervalsFollowTheServerOrTheDefaults()
        {
            TimeManager.LastCalledTimerEventSet(true, 7);
            Assert.Equal(7000, TimeManager.LastCalledTimer.Interval);
            // With the manual flag off, the given 7 seconds is ignored and 10 seconds used; a
            // polling value of 1 second is replaced by 60 seconds, while 300 is kept.
            TimeManager.LastCalledTimerEventSet(false, 7);
            Assert.Equal(10000, TimeManager.LastCalledTimer.Interval);

            TimeManager.PCPollingTimerEventSet(300);
            Assert.Equal(300000, TimeManager.PCPollingTimer.Interval);
            TimeManager.PCPollingTimerEventSet(1);
            Assert.Equal(60000, TimeManager.PCPollingTimer.Interval);
        }

        [Fact]
        public void ErrorReportWithNothingSubscribedDoesNotThrow()
        {
            // IsError is static, so it is put back in finally even if the call throws, keeping
            // later tests from seeing it.
            PCStatusService.IsError = true;
            try { PCStatusService.PCPresenceChange(); }
            finally { PCStatusService.IsError = false; }
        }

        [Fact]
        public async Task SignInErrorsComeBackAsMessageCodes()
        {
            APIManager.BaseUrl = server.BaseUrl;
            // A wrong password gets the server's own code; an unused port, where nothing listens,
            // gets the client's HTTPORTASK_EXCEPTION code instead.
            var wrong = await PANetworkClient.SendLoginAsync(new RequestJSON.Login { accountId = ServerFixture.AccountId, password = "wrong" });

            APIManager.BaseUrl = $"http://127.0.0.1:{ServerFixture.FreePort()}";
            var down = await PANetworkClient.SendLoginAsync(new RequestJSON.Login { accountId = ServerFixture.AccountId, password = ServerFixture.Password });

            Assert.False(wrong.result);
            Assert.Equal("AUTHENTICATION_ERROR", wrong.message);
            Assert.False(down.result);
            Assert.Equal("HTTPORTASK_EXCEPTION", down.message);
        }
    }
}
