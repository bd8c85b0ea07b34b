/*
 * Names the message kinds the client distinguishes; three of them match strings that
 * PCStatusService compares against send results.
 */
namespace EigerPcClient.Service
{
    public enum MessageTypes
    {
        EXIT_CONFIRM,
        APIKEY_EXPIRED,
        AUTHENTICATION_ERROR,
        PARAMETER_ERROR,
        SETTINGINPUT_ERROR,
        OTHER_ERROR,
        HTTPORTASK_EXCEPTION,
    }
}
