/*
 * Runs one test per job of the program through its real services, against the PaServer that the
 * shared fixture serves on loopback. APIManager, LoginService, TimeManager and RegistryService
 * keep static state, and xUnit builds a new class instance for every test. So the constructor
 * re-aims the base URL each time, and each test first resets or saves what it reads. Saved
 * settings go to the current user's registry, which the fixture snapshots and puts back after the
 * run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using EigerPcClient.Config;
using EigerPcClient.Json;
using EigerPcClient.Managers;
using EigerPcClient.Properties;
using EigerPcClient.Service;
using Microsoft.Win32;
using Xunit;

namespace EigerPcClient.Tests
{
    /// <summary>One test a job, through the program's own code against PaServer.</summary>
    [Collection("PaServer")]
    public class JobTests
    {
        private readonly ServerFixture server;

        public JobTests(ServerFixture server)
        {
            this.server = server;
            // Runs before every test, since a test such as the connection check leaves BaseUrl
            // pointing at a dead port or at null.
            APIManager.BaseUrl = server.BaseUrl;
        }

        [Fact]
        public async Task SignInSetsApiKeyAndTimerIntervalsFromTheServer()
        {
            // The key is cleared and the intervals set to 100 ms first, so the asserts below can
            // only pass if this sign-in wrote them: 5 and 300 seconds are expected from the
            // settings PaServer sends with the key.
            APIManager.ApiKey = null;
            TimeManager.LastCalledTimer.Interval = TimeManager.PCPollingTimer.Interval = 100;

            Assert.True(await LoginService.LoginAsync(new RequestJSON.Login { accountId = ServerFixture.AccountId, password = ServerFixture.Password }));

            Assert.True(LoginService.IsLogin);
            Assert.False(string.IsNullOrEmpty(APIManager.ApiKey));
            Assert.Equal(5 * 1000, TimeManager.LastCalledTimer.Interval);
            Assert.Equal(300 * 1000, TimeManager.PCPollingTimer.Interval);
        }

        [Fact]
        public void SavedSettingsComeBackWithTheRunEntryFollowingAutoBoot()
        {
            // Writes the registry as the settings screen would, then spoils the in-memory copies
            // so that RegistryLoad must bring back the host, the account and the close time of 7.
            server.SaveSettings(isAutoBoot: true);
            RegistryService.HostName = RegistryService.AccountId = null;
            RegistryService.AutoCloseTime = 1;

            RegistryService.RegistryLoad();
            // GetLoginData is expected to hand back the plain password, while the registry value
            // itself, checked below, must differ from it.
            var login = RegistryService.GetLoginData();

            Assert.False(RegistryService.IsFirst);
            Assert.Equal(server.Host, RegistryService.HostName);
            Assert.Equal(ServerFixture.AccountId, RegistryService.AccountId);
            Assert.Equal(7, RegistryService.AutoCloseTime);
            Assert.True(RegistryService.IsPolling && RegistryService.IsAutoBoot);
            Assert.False(RegistryService.IsSSL || RegistryService.IsAutoClose);
            Assert.Equal(ServerFixture.Password, login.password);
            // Loading also rebuilds the base URL from the host with the SSL flag off, giving http
            // plus host, which matches the fixture's URL.
            Assert.Equal(server.BaseUrl, APIManager.BaseUrl);
            using (var key = Registry.CurrentUser.OpenSubKey(AppProps.RegistryPath))
                Assert.NotEqual(ServerFixture.Password, key.GetValue("password"));
            using (var run = Registry.CurrentUser.OpenSubKey(AppProps.AutoRegistryPath))
                Assert.NotNull(run.GetValue(ServerFixture.ProductName));

            // Saving again with auto boot off must remove the Run entry rather than leave the old
            // one in place.
            server.SaveSettings(isAutoBoot: false);
            using (var run = Registry.CurrentUser.OpenSubKey(AppProps.AutoRegistryPath))
                Assert.Null(run.GetValue(ServerFixture.ProductName));
        }

        [Fact]
        public async Task StartUpSignsInWithTheSavedSettings()
        {
            server.SaveSettings();
            // Both are cleared so that the start-up sign-in must rebuild them from the settings
            // saved just above.
            APIManager.BaseUrl = APIManager.ApiKey = null;

            Assert.True(await LoginService.RefreshLoginAsync());

            Assert.Equal(server.BaseUrl, APIManager.BaseUrl);
            Assert.False(string.IsNullOrEmpty(APIManager.ApiKey));
        }

        [Fact]
        public async Task RungCallComesBackOnceWithItsCallerResolved()
        {
            await LoginService.LoginAsync(new RequestJSON.Login { accountId = ServerFixture.AccountId, password = ServerFixture.Password });
            // The server resolves 201 against its users' extensions; the test data is expected to
            // give user 1, in two divisions.
            server.Ring("201");

            var first = await PANetworkClient.GetLastIncomingAsync();
            // PaServer hands out a ringing call once and then forgets it, so the second poll
            // succeeds with an empty list.
            var second = await PANetworkClient.GetLastIncomingAsync();

            var call = Assert.Single(first.data);
            Assert.Equal("INTERNAL", call.contactType);
            Assert.Equal(1, call.userId);
            Assert.Equal("山田 太郎", call.fullname);
            Assert.Equal(new[] { "営業部", "第一営業課" }, call.divisionNames);
            Assert.True(second.result);
            Assert.Empty(second.data);
        }

        [Fact]
        public async Task PollingSignsInAgainWhenTheApiKeyHasExpired()
        {
            server.SaveSettings();
            // A key the server never issued makes it answer APIKEY_EXPIRED; polling must then sign
            // in again from the settings saved above.
            APIManager.ApiKey = "expired";
            LoginService.IsLogin = false;

            await LatestIncomingService.LatestIncomingAsync();

            Assert.True(LoginService.IsLogin);
            Assert.NotEqual("expired", APIManager.ApiKey);
        }

        [Fact]
        public async Task FaceAndBusinessCardImagesAreTheServersBytes()
        {
            await LoginService.LoginAsync(new RequestJSON.Login { accountId = ServerFixture.AccountId, password = ServerFixture.Password });
            // PaServer reads each entry's image file from beside its data file, which sits in the
            // test output too, so the bytes must match these files.
            var images = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "images");

            Assert.Equal(File.ReadAllBytes(Path.Combine(images, "face1.png")), await PANetworkClient.GetFaceImageArrayAsync(1));
            Assert.Equal(File.ReadAllBytes(Path.Combine(images, "card10.png")), await PANetworkClient.GetBizcardImageArrayAsync(10));
        }

        [Fact]
        public void ConnectionWatchSeesWhetherTheServerListens()
        {
            Assert.True(PANetworkClient.IsServerConnection());

            // FreePort returns a port that was just released, so nothing answers there; a null
            // base URL must also count as not connected.
            APIManager.BaseUrl = $"http://127.0.0.1:{ServerFixture.FreePort()}";
            Assert.False(PANetworkClient.IsServerConnection());

            APIManager.BaseUrl = null;
            Assert.False(PANetworkClient.IsServerConnection());
        }

        [Fact]
        public void EveryResourceHasAValue()
        {
            // ResourceManager and Culture are the generated class's plumbing, not resources, so
            // they are left out; licenses must hold RTF text.
            var properties = typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.Name != nameof(Resources.ResourceManager) && p.Name != nameof(Resources.Culture));

            Assert.All(properties, p => Assert.NotNull(p.GetValue(null)));
            Assert.StartsWith(@"{\rtf", Resources.licenses);
        }
    }
}
