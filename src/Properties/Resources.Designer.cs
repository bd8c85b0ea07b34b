namespace EigerPcClient.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EigerPcClient.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース検索に対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon _default {
            get {
                object obj = ResourceManager.GetObject("_default", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static string about {
            get {
                return ResourceManager.GetString("about", resourceCulture);
            }
        }
        
        public static string anonymous {
            get {
                return ResourceManager.GetString("anonymous", resourceCulture);
            }
        }

        public static string password
        {
            get
            {
                return ResourceManager.GetString("password", resourceCulture);
            }
        }

        public static string autoStartup {
            get {
                return ResourceManager.GetString("autoStartup", resourceCulture);
            }
        }
        
        public static string away {
            get {
                return ResourceManager.GetString("away", resourceCulture);
            }
        }
        
        public static string beRightBack {
            get {
                return ResourceManager.GetString("beRightBack", resourceCulture);
            }
        }
        
        public static string busy {
            get {
                return ResourceManager.GetString("busy", resourceCulture);
            }
        }
        
        public static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }
        
        public static string close {
            get {
                return ResourceManager.GetString("close", resourceCulture);
            }
        }
        
        public static string confirm {
            get {
                return ResourceManager.GetString("confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap default1 {
            get {
                object obj = ResourceManager.GetObject("default1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap empty_business_card {
            get {
                object obj = ResourceManager.GetObject("empty_business_card", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string end {
            get {
                return ResourceManager.GetString("end", resourceCulture);
            }
        }
        
        public static string error {
            get {
                return ResourceManager.GetString("error", resourceCulture);
            }
        }
        
        public static string exampleDomain {
            get {
                return ResourceManager.GetString("exampleDomain", resourceCulture);
            }
        }
        
        public static string fromNum {
            get {
                return ResourceManager.GetString("fromNum", resourceCulture);
            }
        }
        
        public static string generalSetting {
            get {
                return ResourceManager.GetString("generalSetting", resourceCulture);
            }
        }
        
        public static string incomingCallNotification {
            get {
                return ResourceManager.GetString("incomingCallNotification", resourceCulture);
            }
        }
        
        public static string incomingCallPopup {
            get {
                return ResourceManager.GetString("incomingCallPopup", resourceCulture);
            }
        }
        
        public static string information {
            get {
                return ResourceManager.GetString("information", resourceCulture);
            }
        }
        
        public static string licenses {
            get {
                return ResourceManager.GetString("licenses", resourceCulture);
            }
        }
        
        public static string login {
            get {
                return ResourceManager.GetString("login", resourceCulture);
            }
        }
        
        public static string loginId {
            get {
                return ResourceManager.GetString("loginId", resourceCulture);
            }
        }
        
        public static string msg001 {
            get {
                return ResourceManager.GetString("msg001", resourceCulture);
            }
        }
        
        public static string msg002 {
            get {
                return ResourceManager.GetString("msg002", resourceCulture);
            }
        }
        
        public static string msg003 {
            get {
                return ResourceManager.GetString("msg003", resourceCulture);
            }
        }
        
        public static string msg004 {
            get {
                return ResourceManager.GetString("msg004", resourceCulture);
            }
        }
        
        public static string msg005 {
            get {
                return ResourceManager.GetString("msg005", resourceCulture);
            }
        }
        
        public static string msg006 {
            get {
                return ResourceManager.GetString("msg006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap no_face {
            get {
                object obj = ResourceManager.GetObject("no_face", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string online {
            get {
                return ResourceManager.GetString("online", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon pc_berightback_away {
            get {
                object obj = ResourceManager.GetObject("pc_berightback_away", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap pc_berightback_away1 {
            get {
                object obj = ResourceManager.GetObject("pc_berightback_away1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon pc_busy {
            get {
                object obj = ResourceManager.GetObject("pc_busy", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap pc_busy1 {
            get {
                object obj = ResourceManager.GetObject("pc_busy1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon pc_error {
            get {
                object obj = ResourceManager.GetObject("pc_error", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon pc_offline {
            get {
                object obj = ResourceManager.GetObject("pc_offline", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap pc_offline1 {
            get {
                object obj = ResourceManager.GetObject("pc_offline1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon pc_online {
            get {
                object obj = ResourceManager.GetObject("pc_online", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap pc_online1 {
            get {
                object obj = ResourceManager.GetObject("pc_online1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string pcStatsChange {
            get {
                return ResourceManager.GetString("pcStatsChange", resourceCulture);
            }
        }
        
        public static string popupViewTime {
            get {
                return ResourceManager.GetString("popupViewTime", resourceCulture);
            }
        }
        
        public static string registeredAt {
            get {
                return ResourceManager.GetString("registeredAt", resourceCulture);
            }
        }
        
        public static string registeredUserFullname {
            get {
                return ResourceManager.GetString("registeredUserFullname", resourceCulture);
            }
        }
        
        public static string server {
            get {
                return ResourceManager.GetString("server", resourceCulture);
            }
        }

        public static string setting {
            get {
                return ResourceManager.GetString("setting", resourceCulture);
            }
        }

        public static string ssl {
            get {
                return ResourceManager.GetString("ssl", resourceCulture);
            }
        }
        
        public static string unregistered {
            get {
                return ResourceManager.GetString("unregistered", resourceCulture);
            }
        }
        
        public static string update {
            get {
                return ResourceManager.GetString("update", resourceCulture);
            }
        }
    }
}
