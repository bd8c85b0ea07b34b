/*
 * Logs in to the server and applies what the reply carries. On success, both methods store the API
 * key and interval settings in APIManager and rearm the two TimeManager timers. IsLogin always
 * ends equal to the result. LoginAsync serves an explicit sign-in, while RefreshLoginAsync reloads
 * the stored settings to renew an expired key.
 */
using EigerPcClient.Json;
using EigerPcClient.Managers;
using EigerPcClient.Utils;
using System.Threading.Tasks;

namespace EigerPcClient.Service
{
    public static class LoginService
    {
        public static bool IsLogin { get; set; }
        public delegate void LoginEventHandler();
        public static event LoginEventHandler LoginEvent;

        /// <summary>
        /// With no argument the credentials come from the registry, and reading them also sets
        /// APIManager.BaseUrl.
        /// </summary>
        public static async Task<bool> LoginAsync(RequestJSON.Login loginData = null)
        {
            if (loginData == null) { loginData = RegistryService.GetLoginData(); }
            var res = await PANetworkClient.SendLoginAsync(loginData);
            if (res.result)
            {
                APIManager.ApiKey = res.apikey;
                APIManager.IsManualInterval = res.isManualInterval;
                APIManager.PollingInterval = res.pollingInterval;
                APIManager.AutoOfflineInterval = res.autoOfflineInterval;
                TimeManager.LastCalledTimerEventSet(res.isManualInterval, res.pollingInterval);
                TimeManager.PCPollingTimerEventSet(res.autoOfflineInterval);
            }
            else { MessageService.Show(res.message); }
            IsLogin = res.result;
            LogHelper.WriteLine($"result: {res.result}, message: {res.message}", LogTypes.Debug);
            return res.result;
        }
        public static async Task<bool> RefreshLoginAsync()
        {
            // Refreshes RegistryService's in-memory settings from the registry; GetLoginData then
            // reads the credentials from the registry again and sets APIManager.BaseUrl.
            RegistryService.RegistryLoad();
            var res = await PANetworkClient.SendLoginAsync(RegistryService.GetLoginData());
            if (res.result)
            {
                APIManager.ApiKey = res.apikey;
                APIManager.IsManualInterval = res.isManualInterval;
                APIManager.PollingInterval = res.pollingInterval;
                APIManager.AutoOfflineInterval = res.autoOfflineInterval;
                TimeManager.LastCalledTimerEventSet(res.isManualInterval, res.pollingInterval);
                TimeManager.PCPollingTimerEventSet(res.autoOfflineInterval);
            }
            else if (res.message == "AUTHENTICATION_ERROR")
            {
                LoginEvent?.Invoke();
                MessageService.Show(res.message);
            }
            IsLogin = res.result;
            LogHelper.WriteLine($"result: {res.result}, message: {res.message}", LogTypes.Debug);
            return res.result;
        }
    }
}
