// Stand-in for the old SQLite.Net package's platform interface (not served here); FENRELIA's ISQLite names it, nothing calls it.
namespace SQLite.Net.Interop
{
    public interface ISQLitePlatform
    {
    }
}
