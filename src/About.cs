using System;
using EigerPcClient.Models;
using EigerPcClient.Properties;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Imaging;
using WinMediaColor = System.Windows.Media.Color;

namespace EigerPcClient
{
    /// <summary>バージョン情報画面</summary>
    public partial class About : Form
    {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public About()
        {
            InitializeComponent();
            aboutView1.CloseEvemt += CloseForm;
        }

        /// <summary>
        /// ロード時イベント
        /// </summary>
        /// <param name="e">イベント</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var asm = Assembly.GetExecutingAssembly();

            // Each of these attributes must be present on the assembly, because a missing one
            // comes back null and the property read below throws.
            var asmName = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyTitleAttribute));
            var asmCopyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyCopyrightAttribute));
            var asmVersion = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyFileVersionAttribute));

            var about = new AboutModel()
            {
                Image = (System.Windows.Media.Imaging.BitmapSource)new System.Windows.Media.ImageSourceConverter().ConvertFrom(GetImageByte()),
                Title = asmName.Title,
                Version = "Version " + asmVersion.Version,
                Copyright = asmCopyright.Copyright
            };

            this.aboutView1.DataContext = about;

            // The RTF text is turned into bytes with the system default encoding before the rich
            // text box parses it.
            using (var ms = new System.IO.MemoryStream(System.Text.Encoding.Default.GetBytes(Resources.licenses)))
            {
                aboutView1.RichText.Selection.Load(ms, System.Windows.Forms.DataFormats.Rtf);
            }

            // Inserting the text moves the view away from the start, so it is scrolled back to the
            // top.
            aboutView1.RichText.ScrollToHome();

            // The form sits bottom-right with a 20-pixel margin: with a 1920x1040 working area and
            // the fixed 500x330 form, x = 1400 and y = 690.
            var x = Screen.PrimaryScreen.WorkingArea.Width - this.Width - 20;
            var y = Screen.PrimaryScreen.WorkingArea.Height - this.Height - 20;

            this.DesktopBounds = new System.Drawing.Rectangle(x, y, this.Width, this.Height);
        }

        private Byte[] GetImageByte()
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                Resources.default1.Save(stream, ImageFormat.Png);
                return stream.GetBuffer();
            }
        }

        private void CloseForm(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
