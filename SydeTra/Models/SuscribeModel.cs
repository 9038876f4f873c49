/*
 * Holds the subscribe reply's code and message, plus the request body carrying registration_id.
 */
namespace SydeTra.Models
{
    public class SuscribeModel
    {
        public int sceResponseCode { get; set; }
        public string sceResponseMsg { get; set; }

        public class SuscribeRequest
        {
            public string registration_id { get; set; }
        }
    }

}
