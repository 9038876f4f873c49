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
        public static void DebugMessage(string _className, string _mesage)
        {
            System.Diagnostics.Debug.WriteLine(_className + " ------------------------> " + _mesage);
        }

        public static bool IsConnectToInternet()
        {
            return Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
        }

        public class LoadingFramework : LoadingControl 
        {
        }

        public static class Encrytation
        {
            public static string ChangeStringToMD5(string _string)
            {
                var _toReturn = new StringToMd5().ChangeStringToMD5(_string);
                return _toReturn;
            }
        }

        public static class DB_GlobalConfig
        {
            public static string InsertGlobalConfig(GlobalConfiguration _globalConfig)
            {
                var _toReturn = new DBAccess<GlobalConfiguration>().InsertDataToTable(_globalConfig);
                return _toReturn;
            }

            public static IEnumerable<GlobalConfiguration> GetAllGlobalConfig()
            {
                var _toReturn = new DBAccess<GlobalConfiguration>().GetAllGlobalConfig();
                return _toReturn;
            }

            public static GlobalConfiguration GetGlobalConfig(string _globalkey)
            {
                var _toReturn = new DBAccess<GlobalConfiguration>().GetGlobalConfig(_globalkey);
                return _toReturn;
            }

            public static string DeleteGlobalConfig(string _globalKey)
            {
                var _toReturn = new DBAccess<GlobalConfiguration>().DeleteGlobalConfig(_globalKey);
                return _toReturn;
            }

            public static string UpdateGlobalConfig(string _globalkey, string _value)
            {
                var _toReturn = new DBAccess<GlobalConfiguration>().UpdateGlobalConfig(_globalkey, _value);
                return _toReturn;
            }
        }

        public static class BELRAVEL_DB
        {

            public static class Tables<T> where T : class, new()
            {
                public static IEnumerable GetAllTables()
                {
                    var _toReturn = new DBAccess<T>().GetAllTables();
                    return _toReturn;
                }

                public static string CreateTable()
                {
                    var _toReturn = new DBAccess<T>().CreateTable();
                    return _toReturn;
                }

                public static string DeleteTable()
                {
                    var _toReturn = new DBAccess<T>().DeleteTable();
                    return _toReturn;
                }
            }

            public static class Operations<T> where T : class, new()
            {
                public static List<T> GetAllDataFromTable()
                {
                    var _toReturn = new DBAccess<T>().GetAllDataFromTable();
                    return _toReturn;
                }

                public static string InsertDataToTable(object _data)
                {
                    var _toReturn = new DBAccess<T>().InsertDataToTable(_data);
                    return _toReturn;
                }

                public static string DeleteDataFromTable(object _data)
                {
                    var _toReturn = new DBAccess<T>().DeleteDataFromTable(_data);
                    return _toReturn;
                }
            }
        }

        public class CarouselFramework : FillCarouselItems 
        {
            public static EvalCarrouselItemModel EvalBannerItem(CarouselItems _tem)
            {
                var _toReturn = new EvalCarrouselItemModel();
                if (String.IsNullOrEmpty(_tem.UrlOrLink))
                {
                    return null;
                }
                else
                {
                    try
                    {
                        _toReturn.Value = _tem.UrlOrLink.Substring(_tem.UrlOrLink.IndexOf(':') + 1);
                        bool _Existe = _tem.UrlOrLink.ToLower().Contains("url");
                        if (_Existe)
                        {
                            _toReturn.Type = "url";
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
                    return _toReturn;

                }
            }
        }
    }
}
