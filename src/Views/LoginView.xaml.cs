/*
 * Code-behind for the login and settings panel. A login click validates the three input boxes and
 * reduces a pasted URL to a host and SSL flag before signing in. On success it saves every setting
 * to the registry, marks the PC online and raises CloseEvemt. Once settings exist, edits to the
 * account, password, host or SSL box swap the login button for an update button, which saves only
 * the popup and startup options.
 */
using EigerPcClient.Json;
using EigerPcClient.Managers;
using EigerPcClient.Models;
using EigerPcClient.Service;
using EigerPcClient.Utils;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace EigerPcClient.Views
{
    public partial class LoginView : UserControl
    {
        public delegate void CloseEventHandler(object sender, EventArgs e);
        public event CloseEventHandler CloseEvemt;

        public LoginView()
        {
            InitializeComponent();
        }

        private async void LoginClick(object sender, EventArgs e)
        {
            // BackWorker stays visible while the login runs and is hidden again on each exit path.
            BackWorker.Visibility = Visibility.Visible;
            var model = (GeneralSettingsModel)DataContext;
            if (string.IsNullOrEmpty(HostName.Text) || string.IsNullOrEmpty(AccountId.Text) || string.IsNullOrEmpty(Password.Password))
            {
                MessageService.Show(MessageTypes.SETTINGINPUT_ERROR);
                BackWorker.Visibility = Visibility.Hidden;
                return;
            }
            if (CommonHelper.IsUrl(HostName.Text))
            {
                var uri = new Uri(HostName.Text);
                HostName.Text = uri.Authority;
                IsSSL.IsChecked = CommonHelper.IsSSL(uri.Scheme);
                DoEvents();
            }
            // LoginAsync sets the base URL itself only when it loads credentials from the
            // registry, so here it is built from the model's SSL flag and the host box.
            APIManager.BaseUrl = CommonHelper.CreateUrl(CommonHelper.ToStringScheme(model.IsSSL), HostName.Text);
            var loginData = new RequestJSON.Login { accountId = AccountId.Text, password = Password.Password };
            if (await LoginService.LoginAsync(loginData))
            {
                RegistryService.AccountId = AccountId.Text;
                RegistryService.Password = Password.Password;
                RegistryService.HostName = HostName.Text;
                RegistryService.IsSSL = model.IsSSL;
                RegistryService.IsPolling = model.IsIncomingPopup;
                // Auto-close is saved as on only while its checkbox is enabled, whatever the model
                // holds.
                RegistryService.IsAutoClose = model.IsAutoClocePopup && IsAutoClocePopup.IsEnabled;
                RegistryService.IsAutoBoot = model.IsAutoStartup;
                RegistryService.AutoCloseTime = model.AutoCloseTime;
                RegistryService.RegistrySave();
                await PCStatusService.PCPresenceChangeAsync(PCPresences.Online);
                BackWorker.Visibility = Visibility.Hidden;
                CloseEvemt?.Invoke(sender, e);
            }
            else
            {
                // LoginAsync has already shown the error dialog.
                BackWorker.Visibility = Visibility.Hidden;
            }
        }

        private void UpdateClick(object sender, EventArgs e)
        {
            // Account, password, host and SSL are left as RegistryService currently holds them;
            // RegistrySave writes them too.
            var model = (GeneralSettingsModel)DataContext;
            RegistryService.IsPolling = model.IsIncomingPopup;
            RegistryService.IsAutoClose = model.IsAutoClocePopup && IsAutoClocePopup.IsEnabled;
            RegistryService.IsAutoBoot = model.IsAutoStartup;
            RegistryService.AutoCloseTime = model.AutoCloseTime;
            RegistryService.RegistrySave();
            CloseEvemt?.Invoke(sender, e);
        }

        private void CloseClick(object sender, EventArgs e)
        {
            CloseEvemt?.Invoke(sender, e);
        }

        /// <summary>
        /// 入力内容が保存済みの設定と同じなら更新ボタンを表示
        /// </summary>
        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            // On a first run the buttons are not switched.
            if (RegistryService.IsFirst) { return; }
            // Only the account, password and host boxes raise this, and each edit checks all of
            // them.
            UpdateButtonShow(IsSavedLogin());
        }

        private void CheckBoxClick(object sender, RoutedEventArgs e)
        {
            if (RegistryService.IsFirst) { return; }
            var checkBox = (CheckBox)sender;
            // Only the SSL box affects the login details; other checkboxes keep the current
            // button.
            if (checkBox.Name == "IsSSL")
            {
                UpdateButtonShow(IsSavedLogin());
            }
        }

        /// <summary>
        /// True while account, host and SSL equal the saved settings and the password box is empty
        /// (the saved password is not compared), so the update button saves no changed login.
        /// </summary>
        private bool IsSavedLogin()
        {
            var model = (GeneralSettingsModel)DataContext;
            return AccountId.Text == model.AccountId && string.IsNullOrEmpty(Password.Text)
                && HostName.Text == model.HostName && IsSSL.IsChecked == RegistryService.IsSSL;
        }

        private void UpdateButtonShow(bool showUpdate)
        {
            // Exactly one of the two buttons is visible.
            LoginButton.Visibility = showUpdate ? Visibility.Collapsed : Visibility.Visible;
            UpdateButton.Visibility = showUpdate ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 溜まっている画面更新を処理させる
        /// </summary>
        private void DoEvents()
        {
            // A nested frame runs the dispatcher until the Background-priority callback clears
            // Continue, so work queued at higher priority, such as layout and rendering, is
            // processed first and PushFrame then returns.
            var frame = new DispatcherFrame();
            var callback = new DispatcherOperationCallback(obj =>
            {
                ((DispatcherFrame)obj).Continue = false;
                return null;
            });
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, callback, frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
