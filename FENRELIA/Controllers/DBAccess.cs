/*
 * Wraps one SQLite connection to "scedb.db" in the user's documents folder and makes sure the
 * table for T exists when the instance is built. The generic methods create, drop, read, insert
 * into and delete from T's table. A second group reads and edits GlobalConfiguration rows by key,
 * whatever T is. Write methods return "OK" on success or the SQLiteException message on failure,
 * and Dispose closes the connection the instance owns.
 */
using FENRELIA.Models;
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FENRELIA.Controllers
{
    public class DBAccess<T> : IDisposable
        where T : class, new()
    {
        private SQLiteConnection db;

        public DBAccess()
        {            
            // If opening or table creation throws, the failure is only passed to
            // BELRAVEL.DebugMessage and db keeps whatever value it had reached.
            try
            {
                string cachePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                var dbpath = Path.Combine(cachePath, "scedb.db");
                // The true argument makes sqlite-net store DateTime values as ticks.
                db = new SQLiteConnection(dbpath, true);
                // sqlite-net only creates the table when it is missing, so this is harmless on an
                // existing database.
                db.CreateTable<T>();                
            }
            catch (Exception ex)
            {
                BELRAVEL.DebugMessage("DB Access", ex.Message);
            }
        }

        public IEnumerable GetAllTables()
        {
            // Lists the mappings this connection knows about, not every table stored in the file.
            return db.TableMappings.ToList();
        }

        public string CreateTable()
        {
            string rowsaffected = string.Empty;
            // Only SQLiteException is turned into a message; other exception types still
            // propagate.
            try
            {
                db.CreateTable<T>();
                rowsaffected = "OK";
            }
            catch (SQLiteException ex)
            {
                rowsaffected = ex.Message;
            }

            return rowsaffected;
        }

        public string DeleteTable()
        {
            string rowsaffected = string.Empty;
            try
            {
                db.DropTable<T>();
                rowsaffected = "OK";
            }
            catch (SQLiteException ex)
            {
                rowsaffected = ex.Message;
            }

            return rowsaffected;
        }

        public List<T> GetAllDataFromTable()
        {
            List<T> _data = new List<T>();
            try
            {
                // On a SQLiteException the empty list from above is returned, so callers cannot
                // tell a failure from an empty table.
                _data = db.Table<T>().ToList();
            }
            catch (SQLiteException ex)
            {
            }

            return _data;
        }

        public string InsertDataToTable(object _data)
        {
            string rowsaffected = string.Empty;
            try
            {
                // sqlite-net maps the row by the runtime type of _data, not by T. A duplicate
                // value in a [Unique] column fails here, and its message is returned.
                db.Insert(_data);
                rowsaffected = "OK";
            }
            catch (SQLiteException ex)
            {
                rowsaffected = ex.Message;
            }

            return rowsaffected;
        }

        public string DeleteDataFromTable(object _data)
        {
            string rowsaffected = string.Empty;
            try
            {
                // The row is matched by the object's primary key.
                db.Delete(_data);
                rowsaffected = "OK";
            }
            catch (SQLiteException ex)
            {
                rowsaffected = ex.Message;
            }

            return rowsaffected;
        }
                
        public IEnumerable<GlobalConfiguration> GetAllGlobalConfig()
        {
            IEnumerable<GlobalConfiguration> _data;
            // Queries the GlobalConfiguration table, which the constructor creates only when T is
            // GlobalConfiguration.
            try
            {
                _data = db.Table<GlobalConfiguration>().ToList();
            }
            catch (SQLiteException ex)
            {
                // Unlike GetAllDataFromTable, a failure here returns null.
                _data = null;
            }

            return _data;
        }
        public GlobalConfiguration GetGlobalConfig(string _globalkey)
        {
            // Returns null when the key is absent; the unique key allows at most one match.
            return db.Table<GlobalConfiguration>().FirstOrDefault(c => c.key == _globalkey);
        }
        public string UpdateGlobalConfig(string _globalkey, string _value)
        {
            string rowsaffected = string.Empty;
            try
            {
                var _check = GetGlobalConfig(_globalkey);
                // A missing key adds no row and returns an empty string, not "OK".
                if (_check != null)
                {
                    _check.value = _value;
                    db.Update(_check);
                    rowsaffected = "OK";
                }
            }
            catch (SQLiteException ex)
            {
                rowsaffected = ex.Message;
            }

            return rowsaffected;
        }
        public string DeleteGlobalConfig(string _globalKey)
        {
            string rowsaffected = string.Empty;
            try
            {          
                var _check = GetGlobalConfig(_globalKey);
                // As in UpdateGlobalConfig, a missing key returns an empty string.
                if(_check != null)
                {
                    db.Delete(_check);
                    rowsaffected = "OK";
                }
            }
            catch (SQLiteException ex)
            {
                rowsaffected = ex.Message;
            }

            return rowsaffected;
        }

        public void Dispose()
        {
            db.Dispose();
        }
    }
}
