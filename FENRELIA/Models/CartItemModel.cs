/*
 * SQLite cart table keyed by cartitem_id, plus an untyped counterpart that carries product_item as
 * an object.
 */
using SQLite;

namespace FENRELIA.Models
{
    public class CartItemModel
    {
        [PrimaryKey, AutoIncrement]
        public int cartitem_id { get; set; }
        /// <summary>
        /// Inserting a second row with the same product_item raises a SQLiteException.
        /// </summary>
        [Unique] 
        public string product_item { get; set; }        
        public int qty { get; set; }        
    }

    public class CartItemDecodedModel
    {
        public int cartitem_id { get; set; }
        public object product_item { get; set; }
        public int qty { get; set; }
    }
}
