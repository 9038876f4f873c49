/*
 * Shapes the winning-people reply: RootObject holds the response code, the message and a list of
 * Winner entries, each with game, number, image and a nested Text. LocalService.GetWinners filters
 * that list by game.
 */
using System.Collections.Generic;

namespace SydeTra.Models
{
    public class WinnerModel
    {
        /// <summary>
        /// Fields p0 to p7 are mapped by name from JSON keys, and any absent key stays null.
        /// </summary>
        public class Text
        {
            public string p0 { get; set; }
            public string p1 { get; set; }
            public string p2 { get; set; }
            public string p3 { get; set; }
            public string p4 { get; set; }
            public string p5 { get; set; }
            public string p6 { get; set; }
            public string p7 { get; set; }
        }

        public class Winner
        {
            public string game { get; set; }
            public string number_winner { get; set; }
            public string image { get; set; }
            public Text text { get; set; }
        }

        public class RootObject
        {
            public int sceResponseCode { get; set; }
            public string sceResponseMsg { get; set; }
            public List<Winner> winners { get; set; }
        }
    }
}
