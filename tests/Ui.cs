using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using PhonePlatform;
using SydeTra;
using SydeTra.Models;
using Xamarin.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the app on the phone stand-in against the results stand-in, as a user would through the host.</summary>
static class Ui
{
    static readonly int Port = FreePort();
    static ResultsServer.Server server;
    public static readonly string Yesterday = DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy");
    public static readonly string ThreeDaysAgo = DateTime.Today.AddDays(-3).ToString("dd/MM/yyyy");

    static Ui() => Environment.SetEnvironmentVariable("ELVIVIO_URL", $"http://127.0.0.1:{Port}/backend/restserver/");

    public static ResultsServer.Server Server => server;

    /// <summary>Draws of yesterday (every game) and of three days ago (LOTO, NACIONAL), and winners.</summary>
    public static object Data(string lotoJackpot = "RD$ 45,000,000", bool winners = true) => new
    {
        draws = new object[]
        {
            Draw("LOTO", "", Yesterday, "2401", "03 11 18 24 30 36 07 12", new { Acumulado = lotoJackpot, AcumuladoMas = "RD$ 65,000,000", AcumuladoSuper = "RD$ 200,000,000", TotalAcumulado = "RD$ 310,000,000" }),
            Draw("SUPER KINO TV", "", Yesterday, "2402", string.Join(" ", Enumerable.Range(1, 20).Select(n => (n * 4).ToString("00")))),
            Draw("QUINIELA PALE", "", Yesterday, "2403", "14 52 77"),
            Draw("PEGA 3  MAS", "", Yesterday, "2404", "09 21 44"),
            Draw("NACIONAL", "TARDE", Yesterday, "2405", "61 02 35"),
            Draw("NACIONAL", "NOCHE", Yesterday, "2406", "88 17 40"),
            Draw("LOTO POOL", "", Yesterday, "2407", "02 09 15 23 31"),
            Draw("LOTERIA REAL", "", Yesterday, "2408", "05 66 93"),
            Draw("LOTO", "", ThreeDaysAgo, "2398", "01 02 03 04 05 06 01 01", new { Acumulado = "RD$ 40,000,000" }),
            Draw("NACIONAL", "TARDE", ThreeDaysAgo, "2399", "10 20 30"),
            Draw("NACIONAL", "NOCHE", ThreeDaysAgo, "2400", "45 55 65"),
        },
        winners = winners
            ? new object[]
            {
                new { game = "LOTO/LOTOMAS", number_winner = "7", image = "g7.png", text = new { p0 = "LOTO + LOTOMÁS", p1 = "RD$ 45,000,000" } },
                new { game = "SUPER KINO TV", number_winner = "3", image = "k3.png", text = new { p0 = "10 ACIERTOS", p1 = "RD$ 1,000,000" } },
            }
            : new object[0],
    };

    static object Draw(string game, string session, string date, string lot, string numbers, object jackpots = null) =>
        new { game, session, lot_number = lot, fdate = date, numbers = numbers.Split(' '), jackpots };

    /// <summary>Starts (or restarts) the results server with the data, or stops it when data is null.</summary>
    public static void Serve(object data)
    {
        server?.Dispose();
        server = null;
        if (data == null)
            return;
        var file = Path.GetTempFileName();
        File.WriteAllText(file, JsonSerializer.Serialize(data));
        server = new ResultsServer.Server(Port, file);
    }

    /// <summary>Starts the app afresh, as the phone does, and returns its first screen.</summary>
    public static string Start(object data = null, string platform = "Android")
    {
        Serve(data);
        Phone.Start(platform);
        // A new process on the phone: the app's statics start as GS declares them.
        GS.AllGames = new ElvivioGamesModel.RootObject { winning_numbers = new ElvivioGamesModel.WinningNumbers { Loto = new ElvivioGamesModel.Loto() } };
        GS.Historical = new HistoricalModel.RootObject();
        GS.Winners = new WinnerModel.RootObject();
        lock (Phone.Shown)
            Phone.Shown.Clear();
        Phone.Run(() => new App());
        Phone.WaitIdle();
        return Phone.Run(Screen.Print);
    }

    /// <summary>Types a host command and returns the screen after the app is idle.</summary>
    public static string Do(string command)
    {
        Phone.Run(() => Screen.Do(command));
        Phone.WaitIdle();
        return Phone.Run(Screen.Print);
    }

    public static string Shown
    {
        get { lock (Phone.Shown) return string.Join("\n", Phone.Shown); }
    }

    public static T Run<T>(Func<T> func) => Phone.Run(func);

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
