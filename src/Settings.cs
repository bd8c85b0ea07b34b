/*
 * Hosts the settings and login view. Opening it pauses TimeManager, creates the registry settings
 * if needed, loads them and binds a GeneralSettingsModel built from them to the hosted LoginView,
 * then places the form at the bottom-right of the primary screen. Closing through the view's
 * CloseEvemt resumes TimeManager, except on first run, where the user is asked whether to exit the
 * application instead.
 */
using System;
using EigerPcClient.Models;
using EigerPcClient.Properties;
using EigerPcClient.Service;
using System.Drawing;
using System.Windows.Forms;
using EigerPcClient.Managers;
using WinMsgBox = System.Windows.MessageBox;
using EigerPcClient.Views;

namespace EigerPcClient
{
    /// <summary>設定画面</summary>
    public partial class Settings : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Settings()
        {
            InitializeComponent();
            loginView1.CloseEvemt += CloseForm;
        }

        /// <summary>
        /// ロード時イベント
        /// </summary>
        /// <param name="e">イベント</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // TimeManager is paused here and resumed in CloseForm, so the two calls must stay
            // paired.
            TimeManager.Stop(false);

            // If the settings key is absent it is created first, so that RegistryLoad has values
            // to read.
            if (!RegistryService.IsRegistry)
            {
                RegistryService.CreateRegistry();
            }

            RegistryService.RegistryLoad();

            // The popup toggle is filled from IsPolling, not from a separate popup setting.
            var settings = new GeneralSettingsModel()
            {
                HostName = RegistryService.HostName,
                AccountId = RegistryService.AccountId,
                IsSSL = RegistryService.IsSSL,
                IsIncomingPopup = RegistryService.IsPolling,
                IsAutoClocePopup = RegistryService.IsAutoClose,
                AutoCloseTime = RegistryService.AutoCloseTime,
                IsAutoStartup = RegistryService.IsAutoBoot,
            };

            this.loginView1.DataContext = settings;

            var x = Screen.PrimaryScreen.WorkingArea.Width - this.Width - 20;
            var y = Screen.PrimaryScreen.WorkingArea.Height - this.Height - 20;

            this.DesktopBounds = new Rectangle(x, y, this.Width, this.Height);
        }

        /// <summary>
        /// 閉じるボタンイベント
        /// </summary>
        /// <param name="sender">イベント呼び出し元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void CloseForm(object sender, EventArgs e)
        {
            // On first run, answering Yes exits the application and any other answer returns,
            // leaving the form open with TimeManager still paused.
            if (RegistryService.IsFirst)
            {
                if (MessageService.Show(MessageTypes.EXIT_CONFIRM) == System.Windows.MessageBoxResult.Yes)
                {
                    Application.Exit();
                }

                return;
            }
            
            // Resumes what OnLoad paused before the form goes away.
            TimeManager.Start(false);
            this.Dispose();
            this.Close();
        }
    }
}
