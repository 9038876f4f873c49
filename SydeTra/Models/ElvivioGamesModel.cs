/*
 * Describes the JSON returned for the latest draw of each game so that Newtonsoft.Json can fill it
 * by matching property names to keys. RootObject wraps a response code, a message and a
 * WinningNumbers object, which holds one nested class per game. GetLastGamesResults in
 * ElvivioRestService deserializes the whole reply into RootObject in one call. Most values stay as
 * strings, exactly as sent, so any numeric or date use needs parsing by the caller. Slots that a
 * game leaves unused are typed object and take whatever JSON value arrives.
 */
namespace SydeTra.Models
{
    public class ElvivioGamesModel
    {
        /// <summary>
        /// SuperBingoTV is the only game class with no amount fields: it has just LotoFecha and
        /// seven number slots, all strings.
        /// </summary>
        public class SuperBingoTV
        {
            /// <summary>
            /// LotoFecha is kept as raw text and never parsed here, so any date handling happens
            /// wherever it is read.
            /// </summary>
            public string LotoFecha { get; set; }
            public string Num01 { get; set; }
            public string Num02 { get; set; }
            public string Num03 { get; set; }
            public string Num04 { get; set; }
            public string Num05 { get; set; }
            public string Num06 { get; set; }
            public string Num07 { get; set; }
        }

        /// <summary>
        /// Loto has eight number slots, all strings, plus the amount fields that every game class
        /// except SuperBingoTV repeats under the same names.
        /// </summary>
        public class Loto
        {
            /// <summary>
            /// The four Acumulado fields are strings, so adding or comparing them needs parsing
            /// first; the JSON text is stored unchanged, separators included.
            /// </summary>
            public string Acumulado { get; set; }
            public string AcumuladoMas { get; set; }
            public string AcumuladoSuper { get; set; }
            public string TotalAcumulado { get; set; }
            /// <summary>
            /// LM_MontoNN and MontoNN come in matching pairs numbered 03 to 07 in every game class
            /// that has them; a key absent from the JSON leaves its property null.
            /// </summary>
            public string LM_Monto03 { get; set; }
            public string LM_Monto04 { get; set; }
            public string LM_Monto05 { get; set; }
            public string LM_Monto06 { get; set; }
            public string LM_Monto07 { get; set; }
            public string LotoFecha { get; set; }
            public string Monto03 { get; set; }
            public string Monto04 { get; set; }
            public string Monto05 { get; set; }
            public string Monto06 { get; set; }
            public string Monto07 { get; set; }
            /// <summary>
            /// Num01 to Num08 are filled from the JSON keys of the same name; an absent key leaves
            /// its slot null rather than empty.
            /// </summary>
            public string Num01 { get; set; }
            public string Num02 { get; set; }
            public string Num03 { get; set; }
            public string Num04 { get; set; }
            public string Num05 { get; set; }
            public string Num06 { get; set; }
            public string Num07 { get; set; }
            public string Num08 { get; set; }
        }

        /// <summary>
        /// Only the first three slots are strings; Num04 to Num08 are object, so their runtime type
        /// depends on the JSON token received.
        /// </summary>
        public class QuinielaPaleElectronico0855PM
        {
            public string Acumulado { get; set; }
            public string AcumuladoMas { get; set; }
            public string AcumuladoSuper { get; set; }
            public string TotalAcumulado { get; set; }
            public string LM_Monto03 { get; set; }
            public string LM_Monto04 { get; set; }
            public string LM_Monto05 { get; set; }
            public string LM_Monto06 { get; set; }
            public string LM_Monto07 { get; set; }
            public string LotoFecha { get; set; }
            public string Monto03 { get; set; }
            public string Monto04 { get; set; }
            public string Monto05 { get; set; }
            public string Monto06 { get; set; }
            public string Monto07 { get; set; }
            public string Num01 { get; set; }
            public string Num02 { get; set; }
            public string Num03 { get; set; }
            /// <summary>
            /// For an object property, a JSON null stays null, text becomes a string, an integer
            /// becomes a boxed long, and an object or array becomes a Json.NET token, so callers
            /// must test the type before using the value.
            /// </summary>
            public object Num04 { get; set; }
            public object Num05 { get; set; }
            public object Num06 { get; set; }
            public object Num07 { get; set; }
            public object Num08 { get; set; }
        }

        /// <summary>
        /// Pega3 differs from the other games by typing Num01 to Num03 as int, so these values
        /// arrive as numbers rather than text.
        /// </summary>
        public class Pega3
        {
            public string Acumulado { get; set; }
            public string AcumuladoMas { get; set; }
            public string AcumuladoSuper { get; set; }
            public string TotalAcumulado { get; set; }
            public string LM_Monto03 { get; set; }
            public string LM_Monto04 { get; set; }
            public string LM_Monto05 { get; set; }
            public string LM_Monto06 { get; set; }
            public string LM_Monto07 { get; set; }
            public string LotoFecha { get; set; }
            public string Monto03 { get; set; }
            public string Monto04 { get; set; }
            public string Monto05 { get; set; }
            public string Monto06 { get; set; }
            public string Monto07 { get; set; }
            /// <summary>
            /// Json.NET turns a numeric string such as "07" into 7, dropping the leading zero; a
            /// null or non-numeric value makes deserialization throw, and the service then returns
            /// its default RootObject with winning_numbers null.
            /// </summary>
            public int Num01 { get; set; }
            public int Num02 { get; set; }
            public int Num03 { get; set; }
            public object Num04 { get; set; }
            public object Num05 { get; set; }
            public object Num06 { get; set; }
            public object Num07 { get; set; }
            public object Num08 { get; set; }
        }

        /// <summary>
        /// Shares its layout with LoteriaNacional0900PM, LotoRealTarde and
        /// QuinielaPaleElectronico0855PM: three string slots followed by five object slots.
        /// </summary>
        public class LoteriaNacional0130PM
        {
            public string Acumulado { get; set; }
            public string AcumuladoMas { get; set; }
            public string AcumuladoSuper { get; set; }
            public string TotalAcumulado { get; set; }
            public string LM_Monto03 { get; set; }
            public string LM_Monto04 { get; set; }
            public string LM_Monto05 { get; set; }
            public string LM_Monto06 { get; set; }
            public string LM_Monto07 { get; set; }
            public string LotoFecha { get; set; }
            public string Monto03 { get; set; }
            public string Monto04 { get; set; }
            public string Monto05 { get; set; }
            public string Monto06 { get; set; }
            public string Monto07 { get; set; }
            public string Num01 { get; set; }
            public string Num02 { get; set; }
            public string Num03 { get; set; }
            public object Num04 { get; set; }
            public object Num05 { get; set; }
            public object Num06 { get; set; }
            public object Num07 { get; set; }
            public object Num08 { get; set; }
        }

        /// <summary>
        /// Identical in fields to LoteriaNacional0130PM, but each game has its own property in
        /// WinningNumbers, so changing one class leaves the other untouched.
        /// </summary>
        public class LoteriaNacional0900PM
        {
            public string Acumulado { get; set; }
            public string AcumuladoMas { get; set; }
            public string AcumuladoSuper { get; set; }
            public string TotalAcumulado { get; set; }
            public string LM_Monto03 { get; set; }
            public string LM_Monto04 { get; set; }
            public string LM_Monto05 { get; set; }
            public string LM_Monto06 { get; set; }
            public string LM_Monto07 { get; set; }
            public string LotoFecha { get; set; }
            public string Monto03 { get; set; }
            public string Monto04 { get; set; }
            public string Monto05 { get; set; }
            public string Monto06 { get; set; }
            public string Monto07 { get; set; }
            public string Num01 { get; set; }
            public string Num02 { get; set; }
            public string Num03 { get; set; }
            public object Num04 { get; set; }
            public object Num05 { get; set; }
            public object Num06 { get; set; }
            public object Num07 { get; set; }
            public object Num08 { get; set; }
        }

        /// <summary>
        /// LotoPool has five string number slots and three object slots, a split that no other game
        /// here uses.
        /// </summary>
        public class LotoPool
        {
            public string Acumulado { get; set; }
            public string AcumuladoMas { get; set; }
            public string AcumuladoSuper { get; set; }
            public string TotalAcumulado { get; set; }
            public string LM_Monto03 { get; set; }
            public string LM_Monto04 { get; set; }
            public string LM_Monto05 { get; set; }
            public string LM_Monto06 { get; set; }
            public string LM_Monto07 { get; set; }
            public string LotoFecha { get; set; }
            public string Monto03 { get; set; }
            public string Monto04 { get; set; }
            public string Monto05 { get; set; }
            public string Monto06 { get; set; }
            public string Monto07 { get; set; }
            public string Num01 { get; set; }
            public string Num02 { get; set; }
            public string Num03 { get; set; }
            public string Num04 { get; set; }
            public string Num05 { get; set; }
            /// <summary>
            /// As in the other games, object slots accept whatever token the JSON holds, including
            /// null.
            /// </summary>
            public object Num06 { get; set; }
            public object Num07 { get; set; }
            public object Num08 { get; set; }
        }

        /// <summary>
        /// SuperKinoTV has the widest layout: twenty number slots, Num01 to Num20, all strings and
        /// none typed object.
        /// </summary>
        public class SuperKinoTV
        {
            public string Acumulado { get; set; }
            public string AcumuladoMas { get; set; }
            public string AcumuladoSuper { get; set; }
            public string TotalAcumulado { get; set; }
            public string LM_Monto03 { get; set; }
            public string LM_Monto04 { get; set; }
            public string LM_Monto05 { get; set; }
            public string LM_Monto06 { get; set; }
            public string LM_Monto07 { get; set; }
            public string LotoFecha { get; set; }
            public string Monto03 { get; set; }
            public string Monto04 { get; set; }
            public string Monto05 { get; set; }
            public string Monto06 { get; set; }
            public string Monto07 { get; set; }
            public string Num01 { get; set; }
            public string Num02 { get; set; }
            public string Num03 { get; set; }
            public string Num04 { get; set; }
            public string Num05 { get; set; }
            public string Num06 { get; set; }
            public string Num07 { get; set; }
            public string Num08 { get; set; }
            public string Num09 { get; set; }
            public string Num10 { get; set; }
            public string Num11 { get; set; }
            public string Num12 { get; set; }
            public string Num13 { get; set; }
            public string Num14 { get; set; }
            public string Num15 { get; set; }
            public string Num16 { get; set; }
            public string Num17 { get; set; }
            public string Num18 { get; set; }
            public string Num19 { get; set; }
            public string Num20 { get; set; }
        }

        /// <summary>
        /// LotoRealTarde follows the three-string, five-object pattern of the national lottery
        /// classes.
        /// </summary>
        public class LotoRealTarde
        {
            public string Acumulado { get; set; }
            public string AcumuladoMas { get; set; }
            public string AcumuladoSuper { get; set; }
            public string TotalAcumulado { get; set; }
            public string LM_Monto03 { get; set; }
            public string LM_Monto04 { get; set; }
            public string LM_Monto05 { get; set; }
            public string LM_Monto06 { get; set; }
            public string LM_Monto07 { get; set; }
            public string LotoFecha { get; set; }
            public string Monto03 { get; set; }
            public string Monto04 { get; set; }
            public string Monto05 { get; set; }
            public string Monto06 { get; set; }
            public string Monto07 { get; set; }
            public string Num01 { get; set; }
            public string Num02 { get; set; }
            public string Num03 { get; set; }
            public object Num04 { get; set; }
            public object Num05 { get; set; }
            public object Num06 { get; set; }
            public object Num07 { get; set; }
            public object Num08 { get; set; }
        }

        /// <summary>
        /// Each property name equals its type name and the JSON key under winning_numbers; a game
        /// missing from the reply leaves its property null, so readers must check each one before
        /// use.
        /// </summary>
        public class WinningNumbers
        {
            public SuperBingoTV SuperBingoTV { get; set; }
            public Loto Loto { get; set; }
            public QuinielaPaleElectronico0855PM QuinielaPaleElectronico0855PM { get; set; }
            public Pega3 Pega3 { get; set; }
            public LoteriaNacional0130PM LoteriaNacional0130PM { get; set; }
            public LoteriaNacional0900PM LoteriaNacional0900PM { get; set; }
            public LotoPool LotoPool { get; set; }
            public SuperKinoTV SuperKinoTV { get; set; }
            public LotoRealTarde LotoRealTarde { get; set; }
        }

        /// <summary>
        /// Property names match the JSON keys; Newtonsoft compares them case-insensitively, so
        /// changing the spelling, not just the case, breaks the mapping.
        /// </summary>
        public class RootObject
        {
            /// <summary>
            /// An absent code deserializes as 0, the same value the service's fallback RootObject
            /// carries when parsing fails, so 0 alone doesn't tell which happened.
            /// </summary>
            public int sceResponseCode { get; set; }
            public string sceResponseMsg { get; set; }
            /// <summary>
            /// Null when the key is absent or when the service returned its fallback object.
            /// </summary>
            public WinningNumbers winning_numbers { get; set; }
        }


    }


}
