/*
 * Starts one PaServer on a free loopback port for every test class in the PaServer collection.
 * Before the run it records the program's saved registry settings and its Run entry, so that
 * Dispose can put both back. Tests write settings through SaveSettings and queue calls through
 * Ring. Parallel test runs are switched off for the assembly, because the tests share the
 * program's static state, the registry and this one server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using EigerPcClient.Config;
using EigerPcClient.Managers;
using EigerPcClient.Service;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EigerPcClient.Tests
{
    /// <summary>
    /// PaServer on a free loopback port for the whole run, and the saved settings and Run entry as
    /// they were before the run, put back at its end.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public const string AccountId = "yamada";
        public const string Password = "pass1234";
        /// <summary>The program's product name, under which RegistrySave keeps the Run entry.</summary>
        public const string ProductName = "EigerPcClient";

        private readonly PaServer.PaServer server;
        /// <summary>
        /// Null when the settings key did not exist, which tells Dispose to leave no key behind.
        /// </summary>
        private readonly Dictionary<string, object> savedSettings;
        private readonly object savedRunEntry;

        public ServerFixture()
        {
            Port = FreePort();
            server = new PaServer.PaServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "paserver.json"));
            server.Start(Port);

            savedSettings = ReadValues(AppProps.RegistryPath);
            // CreateSubKey opens the Run key, making it if needed; the value read is null when no
            // Run entry existed.
            using (var run = Registry.CurrentUser.CreateSubKey(AppProps.AutoRegistryPath))
                savedRunEntry = run.GetValue(ProductName);
        }

        public int Port { get; }

        public string Host => $"127.0.0.1:{Port}";

        public string BaseUrl => $"http://{Host}";

        /// <summary>Saves settings for PaServer's account the way the settings screen does.</summary>
        public void SaveSettings(bool isAutoBoot = false)
        {
            RegistryService.HostName = Host;
            RegistryService.AccountId = AccountId;
            RegistryService.Password = Password;
            RegistryService.IsSSL = false;
            RegistryService.IsPolling = true;
            RegistryService.IsAutoClose = false;
            RegistryService.AutoCloseTime = 7;
            RegistryService.IsAutoBoot = isAutoBoot;
            // CreateRegistry writes the static fields set above; the Run entry is expected to
            // follow isAutoBoot.
            RegistryService.CreateRegistry();
        }

        /// <summary>Rings a call for PaServer's account, as a person does with curl.</summary>
        public void Ring(string fromNum)
        {
            using (var client = new HttpClient())
            {
                var body = new StringContent($"{{\"accountId\":\"{AccountId}\",\"fromNum\":\"{fromNum}\"}}", Encoding.UTF8, "application/json");
                // Result waits for the post; EnsureSuccessStatusCode throws only on a non-success
                // HTTP status, so a JSON reply with result false still passes here.
                client.PostAsync(BaseUrl + "/stub/incoming", body).Result.EnsureSuccessStatusCode();
            }
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port; the listener is stopped at once
            // so that the caller can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            server.Dispose();
            // Removes whatever the tests saved, without throwing when the key is absent, before
            // the snapshot is written back.
            Registry.CurrentUser.DeleteSubKeyTree(AppProps.RegistryPath, false);
            if (savedSettings != null)
            {
                using (var key = Registry.CurrentUser.CreateSubKey(AppProps.RegistryPath))
                    foreach (var value in savedSettings) key.SetValue(value.Key, value.Value);
            }
            using (var run = Registry.CurrentUser.CreateSubKey(AppProps.AutoRegistryPath))
            {
                // With no Run entry before the run, any entry made by the tests is removed; the
                // false flag keeps a missing entry from throwing.
                if (savedRunEntry == null) run.DeleteValue(ProductName, false);
                else run.SetValue(ProductName, savedRunEntry);
            }
            // BaseUrl is static, so it is cleared for whatever runs afterwards.
            APIManager.BaseUrl = null;
        }

        private static Dictionary<string, object> ReadValues(string path)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(path))
            {
                // Null, not an empty dictionary, marks a key that did not exist.
                if (key == null) return null;
                var values = new Dictionary<string, object>();
                foreach (var name in key.GetValueNames()) values[name] = key.GetValue(name);
                return values;
            }
        }
    }

    /// <summary>
    /// Every class marked with this collection gets the same ServerFixture in its constructor; it
    /// is built once and disposed after the last of them.
    /// </summary>
    [CollectionDefinition("PaServer")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }
}
