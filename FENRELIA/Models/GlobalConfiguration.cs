/*
 * Key/value settings table that DBAccess looks up by key; the unique key allows one row per key.
 */
using SQLite;

namespace FENRELIA.Models
{
    /// <summary>
    /// Table GLOBAL CONFIGURATION
    /// </summary>
    public class GlobalConfiguration
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        [Unique] 
        public string key { get; set; }        
        public string value { get; set; }        
    }
}
