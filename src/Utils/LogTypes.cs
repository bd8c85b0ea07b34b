/*
 * Log severity levels, from Trace at 0 up to Fatal at 5.
 */
namespace EigerPcClient.Utils
{
    public enum LogTypes
    {
        Trace = 0,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
