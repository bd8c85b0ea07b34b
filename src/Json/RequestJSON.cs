/*
 * Request bodies sent to the server: login credentials, and a presence value given as an integer
 * id.
 */
namespace EigerPcClient.Json
{
    public class RequestJSON
    {
        public class Login{
            public string accountId { get; set; }
            public string password  { get; set; }
        }
        public class PCPrecense{
            public int presenceId { get; set; }
        }
    }
}
