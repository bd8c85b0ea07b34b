using System;
using System.Windows.Forms;
using System.Threading;
using EigerPcClient.Service;
using EigerPcClient.Managers;
using System.Runtime.InteropServices;
using System.Net.Http;
using Microsoft.Win32;
using System.Diagnostics;
using EigerPcClient.Utils;

namespace EigerPcClient
{
    internal static class Program
    {
        [DllImport("user32.dll")]
        static extern bool SetProcessDPIAware();

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // 多重起動はしない
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                // The count includes this process, so more than one means another copy with this
                // executable name is already running. This one exits before logging or creating
                // any UI.
                return;
            }

            LogHelper.WriteLine("Application Start", LogTypes.Info);

            // Called before any window exists so every window is created DPI-aware.
            SetProcessDPIAware();
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.ThreadException += new ThreadExceptionEventHandler(ApplicationThreadException);
            SystemEvents.SessionEnding += SystemEvents_SessionEnding;

            // There is no main form. The hidden MainTask lives as long as the message loop, which
            // runs until Application.Exit.
            using (var mainTask = new MainTask())
            {
                mainTask.Hide();
                Application.Run();
            }
        }

        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogHelper.WriteLine(e.Exception, LogTypes.Fatal);
        }


        /// <summary>
        /// セッション終了時のオフライン処理
        /// </summary>
        /// <param name="sender">イベント元</param>
        /// <param name="e">セッション終了イベント</param>
        private static void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            LogHelper.WriteLine("Application Exit", LogTypes.Info);
            // Polling stops before Offline is reported. The handler waits up to 5 seconds for the
            // report, sent off the UI thread so that its continuations need no message loop.
            TimeManager.Stop(false);
            System.Threading.Tasks.Task.Run(() => PCStatusService.PCPresenceChangeAsync(PCPresences.Offline)).Wait(5000);
        }
        
    }
}
