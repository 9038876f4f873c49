/*
 * Shapes the history reply: RootObject carries the response code, the message and a list of
 * Historical draw records with every field a string; LocalService filters that list by game,
 * session and parsed fdate.
 */
using System.Collections.Generic;

namespace SydeTra.Models
{
    public class HistoricalModel
    {
        public class Historical
        {
            public string game { get; set; }
            public string session { get; set; }
            public string lot_number { get; set; }
            public string fdate { get; set; }
            public string winning_numbers { get; set; }
        }

        public class RootObject
        {
            public int sceResponseCode { get; set; }
            public string sceResponseMsg { get; set; }
            public List<Historical> historical { get; set; }
        }

        public class WinNumbers
        {
            public string number { get; set; }
        }
    }
   


}
