/*
 * Fetches the latest incoming call from the server and shows it as a popup. LatestIncomingAsync
 * requests the call and reacts to the reply. If the server reports an expired API key, it renews
 * the key and asks again. On a transport or server failure it flags a presence error; otherwise it
 * hands the call list to IncomingPopupDisplay. The two static popup fields hold the last shown
 * windows, so each new call closes them before the next one opens.
 */
using EigerPcClient.Json;
using EigerPcClient.Managers;
using EigerPcClient.Utils;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EigerPcClient.Service
{
    public static class LatestIncomingService
    {
        private static InternalIncomingPopup internalIncoming;
        private static ExternalIncomingPopup externalIncoming;
        public static async Task LatestIncomingAsync()
        {
            try
            {
                // The loop repeats only after an expired key was renewed: break there leaves the
                // switch, not the loop, and every other case returns, so at most three requests
                // are made per call.
                for (int i = 0; i < 3; i++)
                {
                    var response = await PANetworkClient.GetLastIncomingAsync();
                    LogHelper.WriteLine($"GetLastIncomingAsync: result: {response.result}, message: {response.message ?? "null"}", LogTypes.Debug);
                    switch (response.message)
                    {
                        case "APIKEY_EXPIRED": if (await LoginService.RefreshLoginAsync()) { break; } else { LoginService.IsLogin = false; return; }
                        case "HTTPORTASK_EXCEPTION":
                        // IsError stays set until a later request succeeds.
                        case "OTHER_ERROR": PCStatusService.IsError = true; PCStatusService.PCPresenceChange(); return;
                        default:
                            // The presence is re-sent only on the change from error back to
                            // normal, not on every successful poll.
                            if (PCStatusService.IsError) { PCStatusService.IsError = false; PCStatusService.PCPresenceChange(); }
                            IncomingPopupDisplay(response.data);
                            return;
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any exception, from the request or from building the popup, is logged at Debug
                // level and not rethrown.
                LogHelper.WriteLine(e, LogTypes.Debug);
            }
        }

        private static void IncomingPopupDisplay(List<ResponseJSON.IncomingCall.Datum> callRes)
        {
            // An empty list leaves any open popup as it is.
            if (callRes.Count == 0) { return; }
            ResponseJSON.IncomingCall.Datum callJSON = callRes[0];
            // Up to two division names are copied; for ["A"], Devison1 is "A" and Devison2 is
            // null.
            var callModel = new Models.IncomingCallModel
            {
                CalledAt = callJSON.calledAt,
                FromNum = callJSON.fromNum,
                ContactId = callJSON.contactId,
                UserId = callJSON.userId,
                Fullname = callJSON.fullname,
                FullnameKana = callJSON.fullnameKana,
                FullnameAlphabet = callJSON.fullnameAlphabet,
                Devison1 = callJSON.divisionNames.Count > 0 ? callJSON.divisionNames[0] : null,
                Devison2 = callJSON.divisionNames.Count > 1 ? callJSON.divisionNames[1] : null,
                CompanyName = callJSON.companyName,
                RegisteredUserFullname = callJSON.registeredUserFullname,
                RegisteredAt = callJSON.registeredAt,
            };
            // Both popups are closed before either opens, so only the newest call stays on screen.
            if (internalIncoming != null)
            {
                internalIncoming.Close();
            }
            if (externalIncoming != null)
            {
                externalIncoming.Close();
            }
            if (callJSON.contactType == null || callJSON.contactType == "INTERNAL")
            {
                internalIncoming = new InternalIncomingPopup();
                internalIncoming.ShowNotActive(callModel);
            }
            else
            {
                externalIncoming = new ExternalIncomingPopup();
                externalIncoming.ShowNotActive(callModel);
            }
        }
    }
}
