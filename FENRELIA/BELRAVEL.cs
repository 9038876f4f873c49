/*
 * Static entry point that groups helpers the app calls without creating objects: a debug-output
 * writer, a connectivity check, an MD5 wrapper, and nested classes for global settings, generic
 * tables and rows, and carousel banner links. Every database method opens a new DBAccess<T> inside
 * a using block, makes one call on it, and returns that call's result. The DBAccess is disposed
 * before the caller sees the result. BELRAVEL itself holds no fields. LoadingFramework only gives
 * LoadingControl a name under BELRAVEL, and CarouselFramework adds EvalBannerItem, which splits a
 * banner link into a type and a value and opens external links on the device.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FENRELIA.Controllers;
using FENRELIA.Interfaces;
using FENRELIA.Models;
using FENRELIA.Views;

namespace FENRELIA
{
    public static class BELRAVEL
    {
        /// <summary>
        /// The class name and the message are joined by an arrow separator. Debug.WriteLine is
        /// conditional on the DEBUG symbol, so builds without it print nothing.
        /// </summary>
        public static void DebugMessage(string _className, string _mesage)
        {
            System.Diagnostics.Debug.WriteLine(_className + " ------------------------> " + _mesage);
        }

        /// <summary>
        /// Returns the Connectivity plugin's current IsConnected value synchronously. HistoryPage
        /// runs it through Task.Run before fetching data.
        /// </summary>
        public static bool IsConnectToInternet()
        {
            return Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
        }

        /// <summary>
        /// Empty subclass of LoadingControl. HistoryPage and the example bind an instance as the
        /// view's context and drive it through IsLoading, LoadingText, NotifyText and IsNotify.
        /// </summary>
        public class LoadingFramework : LoadingControl 
        {
        }

        public static class Encrytation
        {
            /// <summary>
            /// Creates a new StringToMd5 on each call and passes its result through unchanged.
            /// </summary>
            public static string ChangeStringToMD5(string _string)
            {
                return new StringToMd5().ChangeStringToMD5(_string);
            }
        }

        public static class DB_GlobalConfig
        {
            /// <summary>
            /// Inserts one row and returns the status text that DBAccess produces. The example
            /// inserts the key tema twice to show what that text says for a repeated key.
            /// </summary>
            public static string InsertGlobalConfig(GlobalConfiguration _globalConfig)
            {
                using (var _db = new DBAccess<GlobalConfiguration>())
                {
                    return _db.InsertDataToTable(_globalConfig);
                }
            }

            public static IEnumerable<GlobalConfiguration> GetAllGlobalConfig()
            {
                using (var _db = new DBAccess<GlobalConfiguration>())
                {
                    return _db.GetAllGlobalConfig();
                }
            }

            /// <summary>
            /// The example reads .value directly for a stored key and guards with ?. after the key
            /// has been deleted.
            /// </summary>
            public static GlobalConfiguration GetGlobalConfig(string _globalkey)
            {
                using (var _db = new DBAccess<GlobalConfiguration>())
                {
                    return _db.GetGlobalConfig(_globalkey);
                }
            }

            public static string DeleteGlobalConfig(string _globalKey)
            {
                using (var _db = new DBAccess<GlobalConfiguration>())
                {
                    return _db.DeleteGlobalConfig(_globalKey);
                }
            }

            /// <summary>
            /// Changes only the value of the row found by key and returns DBAccess's status text.
            /// </summary>
            public static string UpdateGlobalConfig(string _globalkey, string _value)
            {
                using (var _db = new DBAccess<GlobalConfiguration>())
                {
                    return _db.UpdateGlobalConfig(_globalkey, _value);
                }
            }
        }

        /// <summary>
        /// T picks the table each call works on. Both nested classes limit it to reference types
        /// with a public parameterless constructor.
        /// </summary>
        public static class BELRAVEL_DB
        {

            public static class Tables<T> where T : class, new()
            {
                /// <summary>
                /// The result is a non-generic IEnumerable. The example casts its items to
                /// SQLite.TableMapping to read the table names.
                /// </summary>
                public static IEnumerable GetAllTables()
                {
                    using (var _db = new DBAccess<T>())
                    {
                        return _db.GetAllTables();
                    }
                }

                public static string CreateTable()
                {
                    using (var _db = new DBAccess<T>())
                    {
                        return _db.CreateTable();
                    }
                }

                public static string DeleteTable()
                {
                    using (var _db = new DBAccess<T>())
                    {
                        return _db.DeleteTable();
                    }
                }
            }

            public static class Operations<T> where T : class, new()
            {
                public static List<T> GetAllDataFromTable()
                {
                    using (var _db = new DBAccess<T>())
                    {
                        return _db.GetAllDataFromTable();
                    }
                }

                /// <summary>
                /// Accepts any object; T only decides which DBAccess&lt;T&gt; is built. The example
                /// later passes the same instance to DeleteDataFromTable.
                /// </summary>
                public static string InsertDataToTable(object _data)
                {
                    using (var _db = new DBAccess<T>())
                    {
                        return _db.InsertDataToTable(_data);
                    }
                }

                public static string DeleteDataFromTable(object _data)
                {
                    using (var _db = new DBAccess<T>())
                    {
                        return _db.DeleteDataFromTable(_data);
                    }
                }
            }
        }

        public class CarouselFramework : FillCarouselItems 
        {
            /// <summary>
            /// Value is everything after the first colon in UrlOrLink, and Type depends on whether
            /// the lower-cased link contains "url". For "link:historico", Value is "historico",
            /// Type is link, and nothing is opened; a url-type value is parsed as a Uri and opened
            /// by the device.
            /// </summary>
            public static EvalCarrouselItemModel EvalBannerItem(CarouselItems _item)
            {
                var _toReturn = new EvalCarrouselItemModel();
                // A null or empty link returns null instead of a model, so callers must check the
                // result before they read Type or Value.
                if (String.IsNullOrEmpty(_item.UrlOrLink))
                {
                    return null;
                }
                else
                {
                    try
                    {
                        // IndexOf returns -1 when there is no colon, so +1 gives 0 and the whole
                        // string becomes the value.
                        _toReturn.Value = _item.UrlOrLink.Substring(_item.UrlOrLink.IndexOf(':') + 1);
                        // The match can occur anywhere in the lower-cased string, not only at the
                        // start.
                        bool _Existe = _item.UrlOrLink.ToLower().Contains("url");
                        if (_Existe)
                        {
                            _toReturn.Type = "url";
                            // new Uri throws for a relative or malformed value. The catch below
                            // logs it, and the model still comes back with Type already set to
                            // url.
                            var url = new System.Uri(_toReturn.Value);
                            Xamarin.Forms.Device.OpenUri(url);
                            DebugMessage("home", "ENLACE EXTERNO: "+_toReturn.Value);
                        }
                        else
                        {
                            _toReturn.Type = "link";
                            DebugMessage("home", "ENLACE INTERNO: " + _toReturn.Value);
                        }
                    }
                    catch (Exception ex)
                    {

                        DebugMessage("belravel", ex.Message);
                    }
                    // Reached after success and after a logged exception, so the returned model
                    // may be only partly filled.
                    return _toReturn;

                }
            }
        }
    }
}
