/*
 * Shapes of the server's replies, whose property names match the JSON keys. Every reply carries a
 * result flag and a message. The login reply adds the API key and the interval settings that
 * LoginService copies into APIManager. The incoming-call reply holds a list of call records, of
 * which LatestIncomingService uses only the first.
 */
using System.Collections.Generic;

namespace EigerPcClient.Json
{
    public class ResponseJSON
    {
        public class Login
        {
            public bool result { get; set; }
            public string message { get; set; }
            public string apikey { get; set; }

            public bool isManualInterval { get; set; }
            public int pollingInterval { get; set; }
            public int autoOfflineInterval { get; set; }
        }
        public class IncomingCall
        {
            public class Datum
            {
                public string calledAt { get; set; }
                public string fromNum { get; set; }
                public int? contactId { get; set; }
                /// <summary>
                /// A null value or "INTERNAL" selects the internal popup; any other value selects
                /// the external one.
                /// </summary>
                public string contactType { get; set; }
                public int? userId { get; set; }
                public string fullname { get; set; }
                public string fullnameKana { get; set; }
                public string fullnameAlphabet { get; set; }
                public string position { get; set; }

                /// <summary>
                /// Only the first two entries are used, as Devison1 and Devison2; any further names
                /// are dropped.
                /// </summary>
                public List<string> divisionNames { get; set; }
                public string companyName { get; set; }
                public string registeredUserFullname { get; set; }
                public string registeredAt { get; set; }
            }

            public bool result { get; set; }
            public string message { get; set; }
            public List<Datum> data { get; set; }
        }
        public class Result
        {
            public bool result { get; set; }
            public string message { get; set; }
        }
    }
}
