/*
 * Keeps the current presence, idle and error flags as static state and reports presence changes to
 * the server and to PCStatusChanged subscribers. PCPresenceChange chooses what to report: an error
 * raises the event locally without sending, idle sends Away, and otherwise the stored PCStatus is
 * sent. PCPresenceChangeAsync does the sending and retries only after refreshing an expired API
 * key.
 */
using EigerPcClient.Config;
using EigerPcClient.Json;
using EigerPcClient.Utils;

namespace EigerPcClient.Service
{
    public class PCStatusService
    {
        public static event                          PCStatusEventHandler PCStatusChanged;
        public delegate void                                              PCStatusEventHandler(PCStatusEventArgs e);

        public static PCPresences PCStatus { get; set; }
        public static bool        IsIdle   { get; set; }
        public static bool        IsError  { get; set; }

        /// <summary>
        /// 現在のステータスをAPIで送信する
        /// </summary>
        public static async void PCPresenceChange()
        {
            if (IsError)
                PCStatusEvent(false, PCPresences.Error);
            else if (IsIdle)
                await PCPresenceChangeAsync(PCPresences.Away);
            else
                await PCPresenceChangeAsync(PCStatus);
        }
        public static async System.Threading.Tasks.Task PCPresenceChangeAsync(PCPresences presence)
        {
            if (AppProps.HidePresence)
                return;

            // Cleared before sending, so that a failed send can set it again and the follow-up
            // PCPresenceChange raises the Error event instead of sending.
            IsError = false;

            // At most three sends: only the APIKEY_EXPIRED branch after a successful refresh
            // reaches i++, and every other branch returns. If the key is still expired after three
            // attempts, the loop ends without raising any event.
            var i = 0;
            while (i < 3)
            {
                var result = await PANetworkClient.SendPCPrecenseAsync((int) presence);
                LogHelper.WriteLine($"{nameof(PCPresenceChangeAsync)}: result: {result.result}, message: {result.message ?? "null"}", LogTypes.Debug);

                // Offline returns after one send whatever the result, without raising an event.
                if (presence == PCPresences.Offline)
                    return;
                else if (result.message == "APIKEY_EXPIRED")
                {
                    // ログイン情報が古いので再認証
                    var isRefresh = await LoginService.RefreshLoginAsync();
                    if (!isRefresh)
                    {
                        LoginService.IsLogin = false;
                        return;
                    }
                }
                else if (result.message == "HTTPORTASK_EXCEPTION" || result.message == "OTHER_ERROR")
                {
                    // エラーで戻ってきたらリトライしない
                    IsError = true;
                    PCPresenceChange();
                    return;
                }
                else
                {
                    // Away sent while idle is not stored, so PCStatus keeps the chosen presence to
                    // resend on return from idle.
                    if (!IsIdle)
                        PCStatus = presence;

                    PCStatusEvent(true, presence);
                    return;
                }

                i++;
            }
        }

        private static void PCStatusEvent(bool result, PCPresences presence)
        {
            PCStatusChanged?.Invoke(new PCStatusEventArgs(result, presence));
        }
    }

    public class PCStatusEventArgs : System.EventArgs
    {
        private readonly bool _Result;
        private readonly PCPresences _Presence;
        public PCStatusEventArgs(bool result, PCPresences presence)
        {
            _Result = result;
            _Presence = presence;
        }
        public bool Result => this._Result;
        public PCPresences Presence => this._Presence;
    }
}
