/*
 * Shows an incoming call from a contact as a borderless popup with rounded corners in the
 * bottom-right corner of the primary screen. ShowNotActive fetches the contact's business-card
 * image, falling back to a bundled blank card, and binds the call data to the hosted
 * ExternalCallView. It then shows the window without taking focus and shapes and places it. The
 * popup closes through the view's ExitEvent or, when auto-close is enabled in the registry
 * settings, through closeTimer's tick; both paths end in CloseForm.
 */
using System;
using EigerPcClient.Models;
using EigerPcClient.Service;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EigerPcClient.Views;
using System.Runtime.InteropServices;

namespace EigerPcClient
{
    /// <summary>外線着信ポップアップ</summary>
    public partial class ExternalIncomingPopup : Form
    {
        [DllImport("user32.dll")]
        static extern uint ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExternalIncomingPopup()
        {
            InitializeComponent();
            // AutoCloseTime is in seconds, so 15 gives an interval of 15000 ms. The timer does not
            // run until CreateCircleForm starts it.
            this.closeTimer.Interval = (int)TimeSpan.FromSeconds(RegistryService.AutoCloseTime).TotalMilliseconds;
            this.externalCallView1.ExitEvent += CloseForm;
        }

        /// <summary>
        /// 閉じるボタンイベント
        /// </summary>
        /// <param name="sender">イベント呼び出し元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void CloseForm(object sender, EventArgs e)
        {
            // Both the timer tick and the view's exit event land here, so the timer is stopped
            // before the form closes.
            if (this.closeTimer.Enabled)
            {
                this.closeTimer.Stop();
            }

            Close();
        }

        /// <summary>
        /// 非アクティブで表示する
        /// </summary>
        /// <param name="data">メッセージ</param>
        public async void ShowNotActive(IncomingCallModel data)
        {
            // ContactId must have a value here, because reading Value on an empty nullable throws.
            // A failed fetch yields null.
            var array = await PANetworkClient.GetBizcardImageArrayAsync(data.ContactId.Value);

            data.Image = (System.Windows.Media.Imaging.BitmapSource)new System.Windows.Media.ImageSourceConverter().ConvertFrom(array ?? GetDefaultImage());
            this.externalCallView1.DataContext = data;

            this.TopLevel = true;
            // ShowWindow command 8 shows the window in its current state without activating it, so
            // the popup does not take focus.
            ShowWindow(this.Handle, 8);
            // Shaping runs after the data is bound, because it copies the hosted view's height
            // onto the form.
            CreateCircleForm();
        }

        private void CreateCircleForm()
        {
            // The element host sizes itself to its content, so the form takes the bound view's
            // height before the region is cut.
            this.Height = this.elementHost1.Height;

            var x = Screen.PrimaryScreen.WorkingArea.Width - this.Width - 20;
            var y = Screen.PrimaryScreen.WorkingArea.Height - this.Height - 20;

            this.DesktopBounds = new Rectangle(x, y, this.Width, this.Height);

            // The outline is four 90-degree pies of radius 10 at the corners plus three rectangles
            // that fill the rest without overlapping. At 400x242 the pies sit at (0,0), (380,0),
            // (0,222) and (380,222), the middle band covers x 10 to 390 at full height, and the
            // side strips cover y 10 to 232.
            var r = 10;

            var d = r * 2;

            var circlePath = new GraphicsPath();

            circlePath.AddPie(0, 0, d, d, 180, 90);
            circlePath.AddPie(this.Width - d, 0, d, d, 270, 90);
            circlePath.AddPie(0, this.Height - d, d, d, 90, 90);
            circlePath.AddPie(this.Width - d, this.Height - d, d, d, 0, 90);

            circlePath.AddRectangle(new Rectangle(r, 0, this.Width - d, this.Height));
            circlePath.AddRectangle(new Rectangle(0, r, r, this.Height - d));
            circlePath.AddRectangle(new Rectangle(this.Width - r, r, r, this.Height - d));

            this.Region = new Region(circlePath);
            // The region holds its own copy, so the path is released here.
            circlePath.Dispose();

            if (RegistryService.IsAutoClose)
            {
                this.closeTimer.Start();
            }
        }

        /// <summary>
        /// Encodes the blank business-card resource as PNG bytes, which the converter uses when no
        /// card image was fetched.
        /// </summary>
        private Byte[] GetDefaultImage()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                EigerPcClient.Properties.Resources.empty_business_card.Save(ms, ImageFormat.Png);
                return ms.GetBuffer();
            }
        }
    }
}
