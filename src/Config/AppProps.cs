/*
 * Fixed client settings exposed as read-only static properties: relative API paths, registry key
 * paths, timer intervals and the user agent name.
 */
namespace EigerPcClient.Config
{
    public static class AppProps
    {
        /// <summary>
        /// While true, PCStatusService.PCPresenceChangeAsync returns at once, so no presence is
        /// sent to the server.
        /// </summary>
        public static bool HidePresence => true;

        public static string LoginPath          => "/api/pcClient/v1/login";           //　APIキー生成         
        public static string IncomCallPath      => "/api/pcClient/v1/latestIncomingCall";     // api 着信情報取得
        public static string PCStatsChangePath  => "/api/pcClient/v1/pcStatusChange";         // api pc状態通知
        public static string FaceImagePath      => "/api/pcClient/v1/faceImage/";     // api facebizcard画像取得
        public static string BizcardImagePath   => "/api/pcClient/v1/bizcardImage/";

        public static string RegistryPath => @"Software\BrataVik\EigerPCClient";
        public static string AutoRegistryPath => @"Software\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// Seconds; TimeManager uses it for the incoming-call poll unless a manual interval is
        /// chosen.
        /// </summary>
        public static int LatestCalledInterval => 10;                    // 常に更新間隔
        public static int PCStatusChangeInterval => 1 * 60;              // pc状態の更新時間
        /// <summary>
        /// Minutes, compared against whole idle minutes in TimeManager's idle check.
        /// </summary>
        public static int PCStatusIdolInterval => 5;                     // idol中になるのは5分から
        public static string UserAgent => "EigerPCPrecenseClient";       // app 固定名 変更不要
    }
}
