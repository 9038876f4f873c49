/*
 * Platform contract supplying the database path and the SQLite platform.
 */
using SQLite.Net.Interop;
namespace FENRELIA.Interfaces
{
  public  interface ISQLite
    {
        string DirectorioDB { get;}
        ISQLitePlatform Plataforma { get; }
    }
}
