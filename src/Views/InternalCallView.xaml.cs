/*
 * A user control that passes its close click on as ExitEvent, keeping sender and arguments; when
 * nothing is subscribed, the click is simply dropped.
 */
using System;
using System.Windows.Controls;

namespace EigerPcClient.Views
{
    // InternalCallView.xaml の相互作用ロジック
    public partial class InternalCallView : UserControl
    {
        public delegate void ExitEventHandler(object sender, EventArgs e);
        public event ExitEventHandler ExitEvent;
        public InternalCallView()
        {
            InitializeComponent();
        }

        private void CloseClick(object sender, EventArgs e)
        {
            ExitEvent?.Invoke(sender, e);
        }
    }
}
