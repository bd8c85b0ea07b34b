/*
 * Wraps the server's HTTP JSON API in static async calls: login, presence change, last incoming
 * call, and face and business-card image downloads, plus a TCP reachability check. Each call
 * builds its own HttpClientHandler on the default web proxy and a fresh HttpClient with the
 * User-Agent header, and disposes both when it ends, so calls share no connection state. URLs are
 * APIManager.BaseUrl joined with a path from AppProps. Errors inside a request are caught: JSON
 * calls return a result object with result false and an error code in message, and image calls
 * return null.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using EigerPcClient.Managers;
using JSONReq = EigerPcClient.Json.RequestJSON;
using JSONRes = EigerPcClient.Json.ResponseJSON;
using EigerPcClient.Config;
using EigerPcClient.Utils;

namespace EigerPcClient
{
    /// <summary>OP25Bへの通信を扱うクラス</summary>
    public class PANetworkClient
    {
        /// <summary>OP25Bへのログイン</summary>
        /// <param name="data">ログイン情報</param>
        /// <returns>ログイン結果</returns>
        public static async Task<JSONRes.Login> SendLoginAsync(JSONReq.Login data)
        {
            // Login is sent without the x-pa-api-key header, which every other server call here
            // adds.
            using (var handler = GetHttpClientHandlers())
            using (var client = GetHttpClient(handler))
            {
                try
                {
                    //Get Params
                    var requestJson = JsonConvert.SerializeObject(data);

                    //Get Url
                    var fullPath = APIManager.BaseUrl + AppProps.LoginPath;

                    //Http Send
                    StringContent sc = new StringContent(requestJson, Encoding.UTF8, ContentTypes.ApplicationJson);
                    var response = await client.PostAsync(fullPath, sc);
                    var result = JsonConvert.DeserializeObject<JSONRes.Login>(await response.Content.ReadAsStringAsync());

                    return result;
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
                {
                    // HttpRequestException covers network and protocol failures, and
                    // TaskCanceledException is what HttpClient throws on a timeout. Both map to
                    // HTTPORTASK_EXCEPTION, so callers can tell connection trouble from other
                    // errors, such as an unreadable JSON body, which map to OTHER_ERROR.
                    LogHelper.WriteLine(ex, LogTypes.Debug);
                    return new JSONRes.Login()
                    {
                        result = false,
                        message = "HTTPORTASK_EXCEPTION"
                    };
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLine(ex, LogTypes.Debug);
                    return new JSONRes.Login()
                    {
                        result = false,
                        message = "OTHER_ERROR"
                    };
                }
            }
        }

        /// <summary>在席情報の変更</summary>
        /// <param name="pcStatus">在席ステータス</param>
        /// <returns></returns>
        public static async Task<JSONRes.Result> SendPCPrecenseAsync(int pcStatus)
        {
            // Unlike login, this request carries the API key header.
            using (var handler = GetHttpClientHandlers())
            using (var client = GetHttpClient(handler, true))
            {
                try
                {
                    // Get Params
                    var data = new JSONReq.PCPrecense()
                    {
                        presenceId = pcStatus
                    };
                    // The given value goes into the request body as presenceId, for example 2
                    // becomes "presenceId":2.
                    var requestJson = JsonConvert.SerializeObject(data);

                    // Get Url
                    var fullPath = APIManager.BaseUrl + AppProps.PCStatsChangePath;

                    // Http Send
                    StringContent sc = new StringContent(requestJson, Encoding.UTF8, ContentTypes.ApplicationJson);
                    var response = await client.PostAsync(fullPath, sc);
                    var result = JsonConvert.DeserializeObject<JSONRes.Result>(await response.Content.ReadAsStringAsync());

                    return result;
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
                {
                    // Errors map to the same two codes as login, so callers can check message the
                    // same way for both.
                    LogHelper.WriteLine(ex, LogTypes.Debug);
                    return new JSONRes.Result()
                    {
                        result = false,
                        message = "HTTPORTASK_EXCEPTION"
                    };
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLine(ex, LogTypes.Debug);
                    return new JSONRes.Result()
                    {
                        result = false,
                        message = "OTHER_ERROR"
                    };
                }
            }
        }

        /// <summary>最後の着信を取得する</summary>
        /// <returns>着信結果</returns>
        public static async Task<JSONRes.IncomingCall> GetLastIncomingAsync()
        {
            // A plain GET with the API key header and no request body.
            using (var handler = GetHttpClientHandlers())
            using (var client = GetHttpClient(handler, true))
            {
                try
                {
                    // Get Url
                    var fullPath = APIManager.BaseUrl + AppProps.IncomCallPath;

                    // Http Send
                    var response = await client.GetAsync(fullPath);
                    var result = JsonConvert.DeserializeObject<JSONRes.IncomingCall>(await response.Content.ReadAsStringAsync());

                    return result;
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
                {
                    // Failures map to the same codes as the other calls, but unlike them they are
                    // not written to the log.
                    return new JSONRes.IncomingCall()
                    {
                        result = false,
                        message = "HTTPORTASK_EXCEPTION"
                    };
                }
                catch (Exception)
                {
                    return new JSONRes.IncomingCall()
                    {
                        result = false,
                        message = "OTHER_ERROR"
                    };
                }
            }
        }

        /// <summary>ユーザーの顔画像を取得する</summary>
        /// <param name="userId">ユーザーID</param>
        /// <returns>顔画像</returns>
        public static async Task<byte[]> GetFaceImageArrayAsync(int userId)
        {
            using (var handler = GetHttpClientHandlers())
            using (var client = GetHttpClient(handler, true))
            {
                // The id is appended straight after FaceImagePath: for user 42 the URL is BaseUrl
                // + FaceImagePath + "42".
                try
                {
                    // Get Url
                    var fullPath = string.Format("{0}{1}{2}", APIManager.BaseUrl, AppProps.FaceImagePath, userId);

                    // Http Send
                    var response = await client.GetAsync(fullPath);
                    // The raw response bytes are returned for the caller to decode as an image.
                    return await response.Content.ReadAsByteArrayAsync();
                }
                catch (Exception ex)
                {
                    // Any failure, including a timeout, returns null; InternalIncomingPopup treats
                    // null as no picture and shows its default one.
                    LogHelper.WriteLine(ex, LogTypes.Debug);
                    return null;
                }
            }
        }

        /// <summary>相手の名刺画像を取得する</summary>
        /// <param name="contactId">連携元相手のアカウントID</param>
        /// <returns>相手の名刺画像</returns>
        public static async Task<byte[]> GetBizcardImageArrayAsync(int contactId)
        {
            using (var handler = GetHttpClientHandlers())
            using (var client = GetHttpClient(handler, true))
            {
                // The contact id is appended after BizcardImagePath the same way the user id is
                // for face images.
                try
                {
                    // Get Url
                    var fullPath = string.Format("{0}{1}{2}", APIManager.BaseUrl, AppProps.BizcardImagePath, contactId);

                    // Http Send
                    var response = await client.GetAsync(fullPath);
                    return await response.Content.ReadAsByteArrayAsync();
                }
                catch (Exception ex)
                {
                    // A null result makes ExternalIncomingPopup fall back to its blank business
                    // card.
                    LogHelper.WriteLine(ex, LogTypes.Debug);
                    return null;
                }
            }
        }

        /// <summary>サーバへの疎通確認</summary>
        /// <returns>疎通確認ができたらtrue できなかったらfalse</returns>
        public static bool IsServerConnection()
        {
            // An unset base URL counts as unreachable without any connection attempt.
            if (string.IsNullOrEmpty(APIManager.BaseUrl))
            {
                return false;
            }

            bool isConnected;

            try
            {
                var uri = new Uri(APIManager.BaseUrl);
                // The TcpClient constructor connects synchronously and throws when the host cannot
                // be resolved or the connection is refused, so this blocks the calling thread
                // until the attempt ends. If the URL has no explicit port, Uri.Port gives the
                // scheme default: 80 for http and 443 for https.
                using (var tcp = new TcpClient(uri.Host, uri.Port))
                {
                    isConnected = tcp.Connected;
                    LogHelper.WriteLine(LogTypes.Debug, $"isServerConnection: {isConnected}");
                    tcp.Close();
                }
            }
            catch (Exception ex)
            {
                // Any connection failure is logged by its message only and reported as false.
                LogHelper.WriteLine(LogTypes.Debug, ex.Message);
                isConnected = false;
            }

            return isConnected;
        }

        /// <summary>HttpClientを生成</summary>
        /// <param name="handler">HttpClientHandler</param>
        /// <param name="isApiKey">APIキーのヘッダを付与する場合はtrue</param>
        /// <param name="disposeHandler">HttpClientがdisposeされるときにハンドラをdisposeしたい場合はtrue、そうでない場合はfalse</param>
        /// <returns>HttpClient</returns>
        private static HttpClient GetHttpClient(HttpMessageHandler handler = null, bool isApiKey = false, bool disposeHandler = true)
        {
            // Every caller here leaves disposeHandler at true, so disposing the client also
            // disposes the handler passed in. A null handler gives a client with its own default
            // handler.
            var httpClient = handler == null ? new HttpClient() : new HttpClient(handler, disposeHandler);

            //connection heartbeat
            httpClient.Timeout.Add(TimeSpan.FromMinutes(1));
            // Default headers go out on every request this client sends.
            httpClient.DefaultRequestHeaders.Add("User-Agent", AppProps.UserAgent);

            if (isApiKey)
            {
                // The key is read from APIManager when the client is created, so each call uses
                // the current value.
                httpClient.DefaultRequestHeaders.Add("x-pa-api-key", APIManager.ApiKey);
            }

            return httpClient;
        }

        /// <summary>HTTPのハンドラを作成</summary>
        /// <returns>HttpClientHandler</returns>
        private static HttpClientHandler GetHttpClientHandlers()
        {
            var handler = new HttpClientHandler();
            // Requests go through WebRequest's default proxy rather than a direct connection.
            handler.Proxy = WebRequest.DefaultWebProxy;
            return handler;
        }
    }
}
