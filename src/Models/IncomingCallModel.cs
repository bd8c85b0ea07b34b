/*
 * Holds one incoming call for display, with setters that compute Visibility flags for bound text
 * and choose a fallback name. Several setters read other properties, so FromNum must be assigned
 * before Fullname, and Devison1 before Devison2; otherwise the fallbacks and IsDevisons use stale
 * values. Until a setter runs, each Visibility property holds its default, Visible.
 */
using System.Windows;
using System.Windows.Media.Imaging;

namespace EigerPcClient.Models
{
    public class IncomingCallModel
    {
        public string CalledAt { get; set; }
        private string _FromNum;
        public string FromNum
        {
            get => _FromNum;
            set
            {
                // Empty or null hides the number; any text shows it.
                this.IsFromNum = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
                _FromNum = value;
            }
        }
        public Visibility IsFromNum { get; set; }

        public int? ContactId { get; set; }
        public int? UserId { get; set; }

        private string _Fullname;
        public string Fullname
        {
            get => _Fullname;
            set
            {
                // An empty number yields the anonymous resource string whatever name is given.
                // With a number present, an empty name yields the unregistered string.
                if (string.IsNullOrEmpty(this.FromNum))
                    _Fullname = Properties.Resources.anonymous;
                else
                    _Fullname = string.IsNullOrEmpty(value) ? Properties.Resources.unregistered : value;
            }
        }
        public string FullnameKana { get; set; }
        public string FullnameAlphabet { get; set; }

        private string _Devison1;
        public string Devison1
        {
            get => _Devison1;
            set
            {
                this.IsDevison1 = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
                _Devison1 = value;
            }
        }
        private string _Devison2;
        public string Devison2
        {
            get => _Devison2;
            set
            {
                this.IsDevison2 = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
                // Collapsed only when both divisions are empty; Devison1's setter does not update
                // this flag.
                this.IsDevisons = string.IsNullOrEmpty(value) && string.IsNullOrEmpty(this.Devison1) ? Visibility.Collapsed : Visibility.Visible;
                _Devison2 = value;
            }
        }
        public string CompanyName { get; set; }

        public string RegisteredUserFullname { get; set; }
        public string RegisteredAt { get; set; }

        public BitmapSource Image { get; set; }
        public Visibility IsDevison1 { get; set; }
        public Visibility IsDevison2 { get; set; }
        public Visibility IsDevisons { get; set; }
    }
}
