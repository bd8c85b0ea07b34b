/*
 * Keeps the client's settings in static properties and persists them under the current user's
 * registry key at AppProps.RegistryPath. RegistryLoad fills the properties from the key, and
 * RegistrySave writes them back. RegistrySave also adds or removes the program's entry under
 * AppProps.AutoRegistryPath according to IsAutoBoot. Flags are stored as 0 or 1 integers, and the
 * password passes through SecurityManager on the way in and out. GetLoginData reads the
 * credentials straight from the registry, not from the properties, and sets APIManager.BaseUrl as
 * it does so.
 */
using EigerPcClient.Config;
using EigerPcClient.Json;
using EigerPcClient.Managers;
using EigerPcClient.Utils;
using Microsoft.Win32;
using System;
using System.Windows;

namespace EigerPcClient.Service
{
    public class RegistryService
    {
        /// <summary>
        /// Each member's name, via ToString, is the registry value name, so renaming one leaves
        /// data already saved under the old name unread.
        /// </summary>
        private enum KeyNames { hostURL, accountId, password, isSSL, isPolling, isAutoClose, autoCloseTime, isAutoBoot }

        internal static string AccountId { get; set; } = string.Empty;
        internal static int AutoCloseTime { get; set; } = 1;

        internal static bool IsFirst
        {
            get
            {
                using (var registryKey = Registry.CurrentUser.OpenSubKey(AppProps.RegistryPath))
                {
                    // A first run means the key is absent or both host and account are empty; a
                    // key holding only one of them is not a first run.
                    if (registryKey == null) { return true; }
                    var hostUrl = registryKey.GetValue(KeyNames.hostURL.ToString()) as string;
                    var accountId = registryKey.GetValue(KeyNames.accountId.ToString()) as string;
                    return (string.IsNullOrEmpty(hostUrl) && string.IsNullOrEmpty(accountId));
                }
            }
        }
        internal static bool IsRegistry
        {
            get
            {
                using (var registryKey = Registry.CurrentUser.OpenSubKey(AppProps.RegistryPath))
                {
                    return registryKey != null;
                }
            }
        }
        internal static string HostName { get; set; } = string.Empty;
        internal static bool IsAutoBoot { get; set; } = false;
        internal static bool IsAutoClose { get; set; } = false;
        internal static bool IsPolling { get; set; } = false;
        internal static bool IsSSL { get; set; } = false;
        /// <summary>
        /// Outside code can set but not read it; only RegistrySave reads it, passing it through
        /// SecurityManager.Encryption.
        /// </summary>
        internal static string Password { private get; set; } = string.Empty;

        /// <summary>
        /// Creates the key and at once writes the current property values, so the properties should
        /// be set first; otherwise the defaults are stored.
        /// </summary>
        public static void CreateRegistry()
        {
            Registry.CurrentUser.CreateSubKey(AppProps.RegistryPath);
            RegistrySave();
        }

        public static RequestJSON.Login GetLoginData()
        {
            using (var registryKey = Registry.CurrentUser.OpenSubKey(AppProps.RegistryPath))
            {
                var isSSL = registryKey.GetValue(KeyNames.isSSL.ToString()) as int?;
                var hostUrl = registryKey.GetValue(KeyNames.hostURL.ToString()) as string;
                APIManager.BaseUrl = CommonHelper.CreateUrl(Convert.ToBoolean(isSSL), hostUrl);
                return new RequestJSON.Login
                {
                    accountId = registryKey.GetValue(KeyNames.accountId.ToString()) as string,
                    password = SecurityManager.Composite(registryKey.GetValue(KeyNames.password.ToString()) as string)
                };
            }
        }

        public static void RegistryLoad()
        {
            // It returns early with the in-memory defaults if the key is absent.
            using (var registryKey = Registry.CurrentUser.OpenSubKey(AppProps.RegistryPath))
            {
                if (registryKey == null) { return; }

                var password = registryKey.GetValue(KeyNames.password.ToString()) as string;
                var isSSL = registryKey.GetValue(KeyNames.isSSL.ToString()) as int?;
                var isPolling = registryKey.GetValue(KeyNames.isPolling.ToString()) as int?;
                var isAutoClose = registryKey.GetValue(KeyNames.isAutoClose.ToString()) as int?;
                var isAutoBoot = registryKey.GetValue(KeyNames.isAutoBoot.ToString()) as int?;

                HostName = registryKey.GetValue(KeyNames.hostURL.ToString()) as string;
                AccountId = registryKey.GetValue(KeyNames.accountId.ToString()) as string;
                Password = SecurityManager.Composite(password);
                IsSSL = Convert.ToBoolean(isSSL);
                IsPolling = Convert.ToBoolean(isPolling);
                // Read with a direct cast, so the value must exist and be stored as a 32-bit
                // integer, as RegistrySave writes it.
                AutoCloseTime = (int)registryKey.GetValue(KeyNames.autoCloseTime.ToString());
                IsAutoClose = Convert.ToBoolean(isAutoClose);
                IsAutoBoot = Convert.ToBoolean(isAutoBoot);
            }
        }

        public static void RegistrySave()
        {
            // Opened writable; OpenSubKey returns null when the key is missing, so CreateRegistry
            // has to have run once.
            using (var registryKey = Registry.CurrentUser.OpenSubKey(AppProps.RegistryPath, true))
            {
                registryKey.SetValue(KeyNames.hostURL.ToString(), HostName);
                registryKey.SetValue(KeyNames.accountId.ToString(), AccountId);
                registryKey.SetValue(KeyNames.password.ToString(), SecurityManager.Encryption(Password));
                registryKey.SetValue(KeyNames.isSSL.ToString(), Convert.ToInt32(IsSSL));
                registryKey.SetValue(KeyNames.isPolling.ToString(), Convert.ToInt32(IsPolling));
                registryKey.SetValue(KeyNames.isAutoClose.ToString(), Convert.ToInt32(IsAutoClose));
                registryKey.SetValue(KeyNames.autoCloseTime.ToString(), AutoCloseTime);
                registryKey.SetValue(KeyNames.isAutoBoot.ToString(), Convert.ToInt32(IsAutoBoot));
            }
            using (var autoRunKey = Registry.CurrentUser.OpenSubKey(AppProps.AutoRegistryPath, true))
            {
                // The startup entry is named after the product and holds the executable path; the
                // delete passes false so that a missing entry raises no error.
                if (IsAutoBoot)
                {
                    autoRunKey.SetValue(System.Windows.Forms.Application.ProductName, System.Windows.Forms.Application.ExecutablePath);
                }
                else
                {
                    autoRunKey.DeleteValue(System.Windows.Forms.Application.ProductName, false);
                }
            }
        }
    }
}
