/*
 * Settings model for data binding in which only the popup-related flags raise PropertyChanged; the
 * other properties are plain auto-properties that notify nothing. IsAutoCloseTime is derived: each
 * time IsIncomingPopup or IsAutoClocePopup changes, it is recomputed as true only when both are
 * true.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EigerPcClient.Models
{
    public class GeneralSettingsModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));


        public string AccountId { get; set; }
        public string Password { get; set; }

        public string HostName { get; set; }
        public bool IsSSL { get; set; }

        private bool _IsIncomingPopup;
        public bool IsIncomingPopup
        {
            get => _IsIncomingPopup;
            set
            {
                if (_IsIncomingPopup == value)
                    return;
                _IsIncomingPopup = value;
                // Uses the new value together with the other flag. With IsAutoClocePopup true,
                // setting this to false turns IsAutoCloseTime false, and that change is notified
                // before this property's own.
                this.IsAutoCloseTime = value && this.IsAutoClocePopup;
                OnPropertyChanged();
            }
        }

        private bool _IsAutoClocePopup;
        public bool IsAutoClocePopup
        {
            get => _IsAutoClocePopup;
            set
            {
                if (_IsAutoClocePopup == value)
                    return;
                _IsAutoClocePopup = value;
                this.IsAutoCloseTime = value && this.IsIncomingPopup;
                OnPropertyChanged();
            }
        }

        public int AutoCloseTime { get; set; }

        private bool _IsAutoCloseTime;
        /// <summary>
        /// It can be set directly, but the next change to either popup flag overwrites it.
        /// </summary>
        public bool IsAutoCloseTime
        {
            get => _IsAutoCloseTime;
            set
            {
                if (_IsAutoCloseTime == value)
                    return;
                _IsAutoCloseTime = value;
                OnPropertyChanged();
            }
        }

        public bool IsAutoStartup { get; set; }
    }
}
