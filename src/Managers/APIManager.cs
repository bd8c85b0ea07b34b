/*
 * Shared, settable static connection state: server base URL, API key, polling mode and interval,
 * and auto-offline interval.
 */
namespace EigerPcClient.Managers
{
    public static class APIManager
    {
        public static string BaseUrl { get; set; }
        public static string ApiKey { get; set; }
        public static bool IsManualInterval { get; set; }
        public static int PollingInterval { get; set; }

        public static int AutoOfflineInterval { get; set; }
    }
}
