/*
 * HTTP content-type strings for form-urlencoded and JSON bodies.
 */
namespace EigerPcClient.Config
{
    public static class ContentTypes
    {
        public const string ApplicationUrlencoded = "application/x-www-form-urlencoded";
        public const string ApplicationJson       = "application/json";
    }
}
