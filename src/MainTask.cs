/*
 * Runs the app as an invisible form whose only visible part is a tray icon with a context menu for
 * presence, settings, about and exit. The constructor wires service events: a login event opens
 * the settings window, and presence results repaint the tray icon and tooltip unless configuration
 * hides presence. On first run it opens settings. Otherwise StartupAsync refreshes the login,
 * reports Online and starts the time manager. Exiting stops the timer and reports Offline before
 * closing, except on first run. A left click on the tray icon opens the server's login page, but
 * only while the last presence result was not an error.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using EigerPcClient.Config;
using EigerPcClient.Managers;
using EigerPcClient.Service;
using EigerPcClient.Utils;

namespace EigerPcClient
{
    /// <summary>
    /// Zero opacity, no border and no taskbar entry keep the form itself out of sight, so the tray
    /// icon is the user's only entry point.
    /// </summary>
    public class MainTask : Form
    {
        //子画面表示用
        public About aboutView;
        /// <summary>
        /// Both child windows are kept and reused; SettingShow and InfoViewClick recreate one only
        /// when it is null or disposed, so repeated clicks never open a second copy.
        /// </summary>
        public Settings settingView;

        //タスクトレイ表示用
        private IContainer components;
        private ContextMenuStrip clientMenu;
        private ToolStripMenuItem pcStatsChanges;
        private ToolStripMenuItem onlineToolStripMenuItem;
        private ToolStripMenuItem busyToolStripMenuItem;
        private ToolStripMenuItem beRightBackToolStripMenuItem;
        private ToolStripMenuItem awayToolStripMenuItem;
        private ToolStripMenuItem settings;
        private ToolStripMenuItem information;
        private ToolStripMenuItem end;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Its Text also serves as state: OpenBrowser reads it to tell whether the last presence
        /// result was an error.
        /// </summary>
        internal NotifyIcon notifyIcon1;

        public MainTask()
        {
            //初期化とイベント追加
            InitializeComponent();

            // Initialized before any path below can call Start, Stop or IsRunning on it.
            TimeManager.InitializeComponent();
            // The login service can raise this to open the same settings window the menu item
            // opens.
            LoginService.LoginEvent += SettingShow;
            // With presence hidden, the submenu is removed and PCStatusChanged is never
            // subscribed, so the icon stays on the default image.
            if (AppProps.HidePresence)
            {
                clientMenu.Items.Remove(pcStatsChanges);
                notifyIcon1.Icon = Properties.Resources._default;
            }
            else
            {
                PCStatusService.PCStatusChanged += PCStatusChanged;
            }

            // On first run only the settings window opens; StartupAsync is not called, so no
            // login, presence report or timer starts from here.
            if (RegistryService.IsFirst == true)
            {
                SettingShow();
            }
            else
            {
                // StartupAsync is async void, so the constructor returns before the login refresh
                // completes.
                StartupAsync();
            }
        }

        #region コンテキストメニュー
        /// <summary>
        /// アプリケーションを終了する
        /// 初回起動でなければオフラインに変更してから終了する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void AppEnd(object sender, EventArgs e)
        {
            //終了前にオフラインに変更する
            LogHelper.WriteLine("Application Exit", LogTypes.Info);
            // On first run nothing was started, so stopping the timer and reporting Offline are
            // both skipped.
            if (!RegistryService.IsFirst)
            {
                if (TimeManager.IsRunning)
                {
                    TimeManager.Stop();
                }

                //いつもオフラインに変更
                await PCStatusService.PCPresenceChangeAsync(PCPresences.Offline);
            }
            // Hiding the icon before Exit keeps a stale icon from lingering in the tray.
            notifyIcon1.Visible = false;
            Application.Exit();
        }

        /// <summary>
        /// アプリ情報表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InfoViewClick(object sender, EventArgs e)
        {
            if (aboutView == null || aboutView.IsDisposed)
                aboutView = new About();
            // A hidden window is shown; one already visible is only brought to the front.
            if (!aboutView.Visible)
            {
                aboutView.Show();
            }
            else
            {
                aboutView.Activate();
            }
        }

        /// <summary>
        /// presenceのステータスを変更します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void PcStatusChangeClickAsync(object sender, EventArgs e)
        {
            // Every status item shares this handler, and the item's Name, set in
            // InitializeComponent to the field name, picks the presence, so a field and its Name
            // string must be renamed together.
            var toolMenuItem = sender as ToolStripMenuItem;
            switch (toolMenuItem.Name)
            {
                case nameof(onlineToolStripMenuItem):
                    await PCStatusService.PCPresenceChangeAsync(PCPresences.Online);
                    break;
                case nameof(busyToolStripMenuItem):
                    await PCStatusService.PCPresenceChangeAsync(PCPresences.Busy);
                    break;
                case nameof(beRightBackToolStripMenuItem):
                    await PCStatusService.PCPresenceChangeAsync(PCPresences.BeRightBack);
                    break;
                case nameof(awayToolStripMenuItem):
                    await PCStatusService.PCPresenceChangeAsync(PCPresences.Away);
                    break;
                // An unrecognized sender changes nothing.
                default:
                    break;
            }
        }

        /// <summary>
        /// PCStatusサービスから発行されたイベントです
        /// </summary>
        /// <param name="e">ステータスと結果</param>
        private void PCStatusChanged(PCStatusEventArgs e)
        {
            // A failed result shows the error icon and text whatever presence was requested.
            if (!e.Result)
            {
                notifyIcon1.Icon = Properties.Resources.pc_error;
                notifyIcon1.Text = Properties.Resources.error;
                return;
            }

            // The tooltip copies the matching menu item's text; BeRightBack and Away share one
            // icon and differ only in tooltip.
            switch (e.Presence)
            {
                case PCPresences.Online:
                    notifyIcon1.Icon = Properties.Resources.pc_online;
                    notifyIcon1.Text = onlineToolStripMenuItem.Text;
                    break;
                case PCPresences.Busy:
                    notifyIcon1.Icon = Properties.Resources.pc_busy;
                    notifyIcon1.Text = busyToolStripMenuItem.Text;
                    break;
                case PCPresences.BeRightBack:
                    notifyIcon1.Icon = Properties.Resources.pc_berightback_away;
                    notifyIcon1.Text = beRightBackToolStripMenuItem.Text;
                    break;
                case PCPresences.Away:
                    notifyIcon1.Icon = Properties.Resources.pc_berightback_away;
                    notifyIcon1.Text = awayToolStripMenuItem.Text;
                    break;
                // Offline shares the error look, which also makes OpenBrowser ignore clicks in
                // that state.
                case PCPresences.Offline:
                case PCPresences.Error:
                default:
                    notifyIcon1.Icon = Properties.Resources.pc_error;
                    notifyIcon1.Text = Properties.Resources.error;
                    break;
            }
        }

        /// <summary>
        /// 設定画面を開く
        /// </summary>
        private void SettingShow()
        {
            //設定・プレゼンス変更を非表示
            pcStatsChanges.Visible = false;
            // Show does not block, so both items are hidden only while this call runs and become
            // visible again right after.
            settings.Visible = false;

            //設定画面を開く
            if (settingView == null || settingView.IsDisposed)
                settingView = new Settings();
            if (!settingView.Visible)
            {
                //設定画面が表示されていない
                settingView.Show();
            }
            else
            {
                //設定画面表示
                settingView.Activate();
            }

            //設定・プレゼンス変更を表示
            pcStatsChanges.Visible = true;
            settings.Visible = true;
        }

        /// <summary>
        /// 設定画面を表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SettingViewClick(object sender, EventArgs e)
        {
            SettingShow();
        }

        /// <summary>
        /// ブラウザを開きます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenBrowser(object sender, EventArgs e)
        {
            // With presence shown, an empty tooltip (no result yet) or the error text means the
            // click does nothing; with presence hidden this check is skipped.
            if (!AppProps.HidePresence && (string.IsNullOrEmpty(notifyIcon1.Text) || notifyIcon1.Text == Properties.Resources.error)) return;

            // The cast relies on NotifyIcon raising Click with MouseEventArgs; right clicks, which
            // open the context menu, are ignored here.
            if (((MouseEventArgs)e).Button == MouseButtons.Left)
            {
                try
                {
                    // Starting a URL opens it in the default browser; Win32Exception is thrown
                    // when no handler can start it.
                    Process.Start($"{APIManager.BaseUrl}/front/login");
                }
                catch (Win32Exception)
                {
                    MessageBox.Show(Properties.Resources.msg006, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// 起動完了時に初期表示を実行します
        /// </summary>
        private static async void StartupAsync()
        {
            // 認証
            if(await LoginService.RefreshLoginAsync())
            {
                // Online is set first so the following report carries it as the starting presence.
                PCStatusService.PCStatus = PCPresences.Online;
                // プレゼンス情報を通知（Online の状態がデフォルトになる）
                PCStatusService.PCPresenceChange();
                // 稼働時間カウント
                if (!TimeManager.IsRunning)
                {
                    TimeManager.Start();
                }
            }
            else
            {
                // A failed refresh sets the error flag and reports without setting Online or
                // starting the timer.
                PCStatusService.IsError = true;
                // 認証情報エラー
                PCStatusService.PCPresenceChange();
            }
        }
        #endregion


        protected override void Dispose(bool disposing)
        {
            // The NotifyIcon and context menu were created inside components, so disposing it
            // disposes them too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Form のデザイナーで生成されたコード
        // メモ: 以下のプロシージャはデザイナーと連動しています。
        // このコードはデザイナーから作成してください。
        // コードエディターでのみ作成すると、デザイナー上で読み込めない場合があります
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.clientMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pcStatsChanges = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.busyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.beRightBackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.awayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settings = new System.Windows.Forms.ToolStripMenuItem();
            this.information = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.end = new System.Windows.Forms.ToolStripMenuItem();
            this.clientMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.clientMenu;
            this.notifyIcon1.Icon = global::EigerPcClient.Properties.Resources._default;
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.Click += new System.EventHandler(this.OpenBrowser);
            // 
            // clientMenu
            // 
            this.clientMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pcStatsChanges,
            this.settings,
            this.information,
            this.toolStripSeparator1,
            this.end});
            this.clientMenu.Name = "clientMenu";
            this.clientMenu.ShowCheckMargin = true;
            this.clientMenu.Size = new System.Drawing.Size(179, 98);
            // 
            // pcStatsChanges
            // 
            this.pcStatsChanges.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.onlineToolStripMenuItem,
            this.busyToolStripMenuItem,
            this.beRightBackToolStripMenuItem,
            this.awayToolStripMenuItem});
            this.pcStatsChanges.Name = "pcStatsChanges";
            this.pcStatsChanges.Size = new System.Drawing.Size(178, 22);
            this.pcStatsChanges.Text = EigerPcClient.Properties.Resources.pcStatsChange;
            // 
            // onlineToolStripMenuItem
            // 
            this.onlineToolStripMenuItem.Image = global::EigerPcClient.Properties.Resources.pc_online1;
            this.onlineToolStripMenuItem.Name = "onlineToolStripMenuItem";
            this.onlineToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.onlineToolStripMenuItem.Text = EigerPcClient.Properties.Resources.online;
            this.onlineToolStripMenuItem.Click += new System.EventHandler(this.PcStatusChangeClickAsync);
            // 
            // busyToolStripMenuItem
            // 
            this.busyToolStripMenuItem.Image = global::EigerPcClient.Properties.Resources.pc_busy1;
            this.busyToolStripMenuItem.Name = "busyToolStripMenuItem";
            this.busyToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.busyToolStripMenuItem.Text = EigerPcClient.Properties.Resources.busy;
            this.busyToolStripMenuItem.Click += new System.EventHandler(this.PcStatusChangeClickAsync);
            // 
            // beRightBackToolStripMenuItem
            // 
            this.beRightBackToolStripMenuItem.Image = global::EigerPcClient.Properties.Resources.pc_berightback_away1;
            this.beRightBackToolStripMenuItem.Name = "beRightBackToolStripMenuItem";
            this.beRightBackToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.beRightBackToolStripMenuItem.Text = EigerPcClient.Properties.Resources.beRightBack;
            this.beRightBackToolStripMenuItem.Click += new System.EventHandler(this.PcStatusChangeClickAsync);
            // 
            // awayToolStripMenuItem
            // 
            this.awayToolStripMenuItem.Image = global::EigerPcClient.Properties.Resources.pc_berightback_away1;
            this.awayToolStripMenuItem.Name = "awayToolStripMenuItem";
            this.awayToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.awayToolStripMenuItem.Text = EigerPcClient.Properties.Resources.away;
            this.awayToolStripMenuItem.Click += new System.EventHandler(this.PcStatusChangeClickAsync);
            // 
            // settings
            // 
            this.settings.Name = "settings";
            this.settings.Size = new System.Drawing.Size(178, 22);
            this.settings.Text = EigerPcClient.Properties.Resources.setting;
            this.settings.Click += new System.EventHandler(this.SettingViewClick);
            // 
            // information
            // 
            this.information.Name = "information";
            this.information.Size = new System.Drawing.Size(178, 22);
            this.information.Text = EigerPcClient.Properties.Resources.information;
            this.information.Click += new System.EventHandler(this.InfoViewClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
            // 
            // end
            // 
            this.end.Name = "end";
            this.end.Size = new System.Drawing.Size(178, 22);
            this.end.Text = EigerPcClient.Properties.Resources.end;
            this.end.Click += new System.EventHandler(this.AppEnd);
            // 
            // MainTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::EigerPcClient.Properties.Resources._default;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainTask";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.clientMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
