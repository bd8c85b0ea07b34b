/*
 * Shows the about content as a WPF control that passes close clicks to listeners through
 * CloseEvemt, leaving the host to close it.
 */
using System;
using System.Windows.Controls;

namespace EigerPcClient.Views
{
    // AboutView.xaml の相互作用ロジック
    public partial class AboutView : UserControl
    {
        public delegate void CloseEventHandler(object sender, EventArgs e);
        public event CloseEventHandler CloseEvemt;
        public AboutView()
        {
            InitializeComponent();
        }

        private void CloseClick(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing.
            CloseEvemt?.Invoke(sender, e);
        }
    }
}
