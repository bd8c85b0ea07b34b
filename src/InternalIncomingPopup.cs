/*
 * Shows an incoming call from a user as a borderless popup with rounded corners in the
 * bottom-right corner of the primary screen. ShowNotActive gets the caller's face image when a
 * user id is known, otherwise a bundled no_face picture, and binds the call data to the hosted
 * InternalCallView. It then shows the window without activating it and shapes and places it. The
 * view's ExitEvent and, if auto-close is on, closeTimer's tick both close the popup through
 * CloseForm.
 */
using System;
using System.IO;
using EigerPcClient.Models;
using EigerPcClient.Service;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using EigerPcClient.Views;
using EigerPcClient.Config;
using System.Runtime.InteropServices;

namespace EigerPcClient
{
    /// <summary>内線着信ポップアップ</summary>
    public partial class InternalIncomingPopup : Form
    {
        [DllImport("user32.dll")]
        static extern uint ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InternalIncomingPopup()
        {
            InitializeComponent();
            // The registry value is in seconds: 10 becomes 10000 ms. The timer is started only in
            // CreateCircleForm.
            this.closeTimer.Interval = (int)TimeSpan.FromSeconds(RegistryService.AutoCloseTime).TotalMilliseconds;
            this.internalCallView1.ExitEvent += CloseForm;
        }

        /// <summary>
        /// 閉じるボタンイベント
        /// </summary>
        /// <param name="sender">イベント呼び出し元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void CloseForm(object sender, EventArgs e)
        {
            // This handler is shared by the timer tick and the view's exit button, so a running
            // timer is stopped first.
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
            // With no UserId the server is not asked and the no_face picture is used. Otherwise
            // the face image is downloaded, and a failed download (null) falls back to the same
            // picture on the next line.
            var array = !data.UserId.HasValue ? GetDefaultImage() : await PANetworkClient.GetFaceImageArrayAsync(data.UserId.Value);
            
            data.Image = (System.Windows.Media.Imaging.BitmapSource)new System.Windows.Media.ImageSourceConverter().ConvertFrom(array ?? GetDefaultImage());
            this.internalCallView1.DataContext = data;

            this.TopLevel = true;
            // Command 8 displays the window in its current state without activating it, leaving
            // focus where it was.
            ShowWindow(this.Handle, 8);
            CreateCircleForm();
        }

        private void CreateCircleForm()
        {
            // The auto-sized element host now holds the bound view's height, which the form copies
            // before positioning and cutting its region.
            this.Height = this.elementHost1.Height;

            // Places the popup 20 pixels from the bottom-right corner: with a 1920x1040 working
            // area and a 400x247 form, x = 1500 and y = 773.
            var x = Screen.PrimaryScreen.WorkingArea.Width - this.Width - 20;
            var y = Screen.PrimaryScreen.WorkingArea.Height - this.Height - 20;

            this.DesktopBounds = new Rectangle(x, y, this.Width, this.Height);

            // Corners are quarter pies of radius 10. At 400x247 they sit at (0,0), (380,0),
            // (0,227) and (380,227), with a full-height middle band from x 10 to 390 and side
            // strips from y 10 to 237, so no pieces overlap.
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

            // The auto-close countdown begins only once the popup is shown and shaped.
            if (RegistryService.IsAutoClose)
            {
                this.closeTimer.Start();
            }
        }

        /// <summary>
        /// Encodes the no_face resource as PNG bytes, which serve as the picture whenever no face
        /// image is available.
        /// </summary>
        private Byte[] GetDefaultImage()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                EigerPcClient.Properties.Resources.no_face.Save(ms, ImageFormat.Png);
                return ms.GetBuffer();
            }
        }
    }
}
