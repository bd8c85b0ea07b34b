/*
 * Runs the client's periodic work on five timers that share static state with PCStatusService: a
 * server reachability check, an idle detector, the incoming-call poll, a presence resend and a
 * network watcher. InitializeComponent wires the handlers, but the call and presence intervals
 * must be set through their EventSet methods before Start. When the server check fails, Stop(true)
 * halts the four working timers and starts the network watcher. Once the internet is back, the
 * watcher calls Start(true), which resumes them and stops the watcher.
 */
using EigerPcClient.Service;
using Microsoft.WindowsAPICodePack.Net;
using System;
using System.Timers;
using Timer = System.Windows.Forms.Timer;

namespace EigerPcClient.Managers
{
    public static class TimeManager
    {
        public static Timer      ServerConnectionTimer = new Timer();
        /// <summary>
        /// Unlike the Windows Forms timers, which tick on the UI thread, this System.Timers.Timer
        /// raises Elapsed on a thread-pool thread.
        /// </summary>
        public static System.Timers.Timer PCIdleTimer  = new System.Timers.Timer();
        public static Timer      LastCalledTimer       = new Timer();
        public static Timer      PCPollingTimer        = new Timer();
        public static Timer      NetWorkCheckTimer     = new Timer();
        public static bool       IsRunning             { get; set; }
        /// <summary>
        /// Milliseconds: 30 × 1000 = 30000, shared by the server check and the network watcher.
        /// </summary>
        private const int tcpInterval = 30 * 1000; //30秒間隔実行設定

        /// <summary>
        /// Subscribes handlers with +=, so calling it twice would run every handler twice per tick.
        /// </summary>
        public static void InitializeComponent()
        {
            ServerConnectionTimerEventSet();
            ServerConnectionTimer.Tick += new EventHandler(ServerConnectionTimerEventAsync);

            PCIdleTimerEventSet();
            PCIdleTimer.Elapsed += new ElapsedEventHandler(PCIdleTimerOnElapsed);

            LastCalledTimer.Tick += new EventHandler(LastCalledTimerEventAsync);

            PCPollingTimer.Tick += new EventHandler(PCPollingTimerOnElapsed);

            NetWorkCheckTimerEventSet();
            NetWorkCheckTimer.Tick += new EventHandler(NetWorkCheckTimerOnElapsed);
        }

        /// <summary>
        /// サーバ疎通確認用
        /// </summary>
        public static void ServerConnectionTimerEventSet()
        {
            ServerConnectionTimer.Interval = tcpInterval;
        }

        /// <summary>
        /// サーバ疎通確認
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static async void ServerConnectionTimerEventAsync(object sender, EventArgs e)
        {
            // When the server is reachable, clear a previous error, resend presence, and retry
            // login if the session was lost.
            if (PANetworkClient.IsServerConnection())
            {
                if (PCStatusService.IsError)
                {
                    PCStatusService.IsError = false;
                    PCStatusService.PCPresenceChange();
                }

                if (!LoginService.IsLogin)
                    await LoginService.RefreshLoginAsync();
            }
            else
            {
                if (!PCStatusService.IsError)
                {
                    PCStatusService.IsError = true;
                    PCStatusService.PCPresenceChange();
                }

                // Also stops this timer, handing over to NetWorkCheckTimer until the connection
                // returns.
                Stop(isNetworkError: true);
            }
        }

        // PCのアイドルチェック
        public static void PCIdleTimerEventSet()
        {
            PCIdleTimer.AutoReset = true;
            PCIdleTimer.Interval = 1 * 1000; //1 sec
        }
        private static void PCIdleTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            // GetIdleTickCount is read as milliseconds since the last input. For example, 300000
            // ms gives 5 minutes and switches to idle, while 299000 ms gives 4 and changes
            // nothing.
            var ts = TimeSpan.FromMilliseconds(LastUserInput.GetIdleTickCount());
            // Truncated: 4 min 59 s counts as 4. Idle starts at 5 or more and lasts until there has
            // been input within the last minute.
            var total = (int)ts.TotalMinutes;

            // コロコロステータスが変わらないように、Config.AppProps.PCStatusIdolInterval分以上で一定にする
            if (total == 0)
            {
                // アイドルからの復帰
                if (PCStatusService.IsIdle)
                {
                    PCStatusService.IsIdle = false;
                    PCStatusService.PCPresenceChange();
                }
            }
            else if (total >= Config.AppProps.PCStatusIdolInterval)
            {
                // アイドルの場合
                if (!PCStatusService.IsIdle)
                {
                    PCStatusService.IsIdle = true;
                    PCStatusService.PCPresenceChange();
                }
            }
        }

        /// <summary>
        /// 直近着信情報更新用
        /// </summary>
        public static void LastCalledTimerEventSet(bool isManual, int latestCalledInterval)
        {
            // Manual mode uses the given seconds, otherwise 10 s. For example, 30 gives an
            // Interval of 30000 ms, while 0 makes the Windows Forms timer throw, because Interval
            // must be at least 1.
            var interval = isManual ? latestCalledInterval : Config.AppProps.LatestCalledInterval;
            LastCalledTimer.Interval = (int)TimeSpan.FromSeconds(interval).TotalMilliseconds;
        }

        /// <summary>
        /// 直近着信情報更新用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static async void LastCalledTimerEventAsync(object sender, EventArgs e)
        {
            // Polls only while logged in; the timer keeps ticking otherwise.
            if (LoginService.IsLogin)
                await LatestIncomingService.LatestIncomingAsync();
        }

        // PC状態通知
        public static void PCPollingTimerEventSet(int autoOfflineInterval)
        {
            // Only values above 1 are taken as seconds. A value of 0 or 1 falls back to 60, giving
            // 60000 ms, while 2 gives 2000 ms.
            var interval = 1 < autoOfflineInterval ? autoOfflineInterval : Config.AppProps.PCStatusChangeInterval;
            PCPollingTimer.Interval = (int)TimeSpan.FromSeconds(interval).TotalMilliseconds;
        }
        private static void PCPollingTimerOnElapsed(object sender, EventArgs e)
        {
            PCStatusService.PCPresenceChange();
        }

        public static void NetWorkCheckTimerEventSet()
        {
            NetWorkCheckTimer.Interval = tcpInterval;
        }
        private static void NetWorkCheckTimerOnElapsed(object sender, EventArgs e)
        {
            // スリープ復帰時などの対応
            if (NetworkListManager.IsConnectedToInternet)
                Start(true);
            else
            {
                if (!PCStatusService.IsError)
                {
                    PCStatusService.IsError = true;
                    PCStatusService.PCPresenceChange();
                }
            }
        }

        /// <summary>
        /// 各タイマーの開始
        /// </summary>
        public static void Start(bool isReStartFromNetworkError = false)
        {
            // The watcher is stopped only on the network-recovery path, so a plain Start leaves a
            // running watcher alone.
            if (isReStartFromNetworkError && NetWorkCheckTimer.Enabled)
                NetWorkCheckTimer.Stop();

            IsRunning = true;

            if (!ServerConnectionTimer.Enabled)
                ServerConnectionTimer.Start();

            if (!PCIdleTimer.Enabled)
                PCIdleTimer.Start();

            // The incoming-call poll starts only if RegistryService.IsPolling is true at this
            // moment.
            if (!LastCalledTimer.Enabled && RegistryService.IsPolling)
                LastCalledTimer.Start();

            if (!PCPollingTimer.Enabled)
                PCPollingTimer.Start();
        }

        /// <summary>
        /// 各タイマーの停止
        /// </summary>
        public static void Stop(bool isNetworkError = false)
        {
            IsRunning = false;

            if (ServerConnectionTimer.Enabled)
                ServerConnectionTimer.Stop();

            if (PCIdleTimer.Enabled)
                PCIdleTimer.Stop();

            if (LastCalledTimer.Enabled)
                LastCalledTimer.Stop();

            if (PCPollingTimer.Enabled)
                PCPollingTimer.Stop();

            // A normal Stop also ends network watching, so nothing restarts the timers
            // automatically afterwards.
            if (isNetworkError)
            {
                if (!NetWorkCheckTimer.Enabled)
                    NetWorkCheckTimer.Start();
            }
            else if (NetWorkCheckTimer.Enabled)
                NetWorkCheckTimer.Stop();
        }
    }
}
