using System.Windows.Media.Imaging;

namespace EigerPcClient.Models
{
    /// <summary>
    /// Plain data holder; its setters raise no change notification.
    /// </summary>
    public class AboutModel
    {
        public BitmapSource Image { get; set; }
        public string Title { get; set; }
        public string Version { get; set; }
        public string Copyright { get; set; }
    }
}
