/*
 * A user control that passes its close click on as ExitEvent, with the same sender and arguments;
 * with no subscriber the click does nothing.
 */
using System;
using System.Windows.Controls;

namespace EigerPcClient.Views
{
    // ExternalCallView.xaml の相互作用ロジック
    public partial class ExternalCallView : UserControl
    {
        public delegate void ExitEventHandler(object sender, EventArgs e);
        public event ExitEventHandler ExitEvent;
        public ExternalCallView()
        {
            InitializeComponent();
        }

        private void CloseClick(object sender, EventArgs e)
        {
            ExitEvent?.Invoke(sender, e);
        }
    }
}
