/*
 * End-to-end checks that drive the whole app the way a user would, through the Ui helper. Ui.Start
 * writes the given data to a temporary file, restarts the results server on it (or leaves it
 * stopped for null), resets the GS statics, launches App and returns the printed first screen.
 * Ui.Do runs one host command, waits for the app to go idle and prints the screen again, while
 * Ui.Shown gathers the text recorded in Phone.Shown. Ui.Serve(null) stops the server mid-test to
 * make loads fail. The tests share these statics, so Ui.cs turns off parallel runs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using FENRELIA.Views;
using SydeTra;
using SydeTra.Services;
using SydeTra.Views.Home;
using Xamarin.Forms;
using Xunit;

public class AppTests
{
    /// <summary>
    /// The banner the tests expect whenever loading fails because the server is stopped; several
    /// tests check that it appears and later goes away.
    /// </summary>
    const string Offline = "IMPORTANTE: Esta aplicación requiere acceso a internet";

    /// <summary>
    /// Counts the pages on the navigation stack of the detail side, on the UI thread. A page opened
    /// from the menu gives 2 (root plus that page), and home gives 1.
    /// </summary>
    static int DetailDepth() =>
        Ui.Run(() => ((MasterDetailPage)Application.Current.MainPage).Detail.Navigation.NavigationStack.Count);

    [Fact]
    public void AppStartsOnMdPageWithTheSixMenuEntries()
    {
        Ui.Start(Ui.Data());
        var menu = Ui.Do("menu");
        Assert.IsType<MdPage>(Ui.Run(() => Application.Current.MainPage));
        foreach (var entry in new[] { "1. Inicio", "2. Últimos Resultados", "3. Histórico", "4. Ganadores", "5. ¿Cómo Jugar?", "6. Rayaditos" })
            Assert.Contains(entry, menu);
        // Only six entries are listed, so no "7." may appear.
        Assert.DoesNotContain("7.", menu);
    }

    [Fact]
    public void HomeShowsLotoJackpotsAndNumbers()
    {
        var home = Ui.Start(Ui.Data());
        // The four RD$ amounts are the jackpots of yesterday's LOTO draw 2401 in Ui.Data, together
        // with its eight numbers. Draw 2398 from three days ago is not shown because the server
        // returns only each game's latest draw.
        foreach (var text in new[] { "RD$ 45,000,000", "RD$ 65,000,000", "RD$ 200,000,000", "RD$ 310,000,000", "FECHA: " + Ui.Yesterday, "03 11 18 24 30 36 07 12" })
            Assert.Contains(text, home);
        Assert.DoesNotContain(Offline, home);
    }

    [Fact]
    public void HomeWithServerDownShowsNoInternetUntilRetrySucceeds()
    {
        // The server is down from the start, and the first retry still fails. Only after Ui.Serve
        // restarts it does a retry load the jackpots.
        var home = Ui.Start(null);
        Assert.Contains(Offline, home);
        Assert.DoesNotContain("ACUMULADO", home);
        Assert.Contains(Offline, Ui.Do("tap REINTENTAR"));
        Ui.Serve(Ui.Data());
        home = Ui.Do("tap REINTENTAR");
        Assert.Contains("RD$ 45,000,000", home);
        Assert.DoesNotContain(Offline, home);
    }

    [Fact]
    public void MenuOpensEachPage()
    {
        Ui.Start(Ui.Data());
        // Each pair is a menu entry and a text that only its page prints. The page header has the
        // form "] entry ====".
        foreach (var (entry, shows) in new[] { ("Últimos Resultados", "QUINIELA PALÉ"), ("Histórico", "<entryFrom:"), ("Ganadores", "pestaña SUPER KINO TV"), ("¿Cómo Jugar?", "9. "), ("Rayaditos", "rayaditos.jpg") })
        {
            var screen = Ui.Do("menu " + entry);
            Assert.Contains($"] {entry} ====", screen);
            Assert.Contains(shows, screen);
            Assert.Equal(2, DetailDepth());
            Ui.Do("back");
        }
        // Choosing Inicio from a pushed page must take the detail stack back to its root, so the
        // depth is 1 again.
        Ui.Do("menu Últimos Resultados");
        Assert.Contains("ACUMULADO TOTAL", Ui.Do("menu Inicio"));
        Assert.Equal(1, DetailDepth());
    }

    [Fact]
    public void LastResultsShowEveryGameAndReload()
    {
        Ui.Start(Ui.Data());
        var screen = Ui.Do("menu Últimos Resultados");
        // Each game's latest numbers, one string per game. Super Kino's twenty numbers, 04 to 80
        // in steps of 4, are checked as two groups of ten.
        foreach (var numbers in new[] { "03 11 18 24 30 36 07 12", "04 08 12 16 20 24 28 32 36 40", "44 48 52 56 60 64 68 72 76 80", "14 52 77", "05 66 93", "61 02 35", "88 17 40", "02 09 15 23 31", "9 21 44" })
            Assert.Contains(numbers, screen);
        // Yesterday's draws cover 8 games, and only the latest draw per game is served, so "FECHA:
        // yesterday" appears exactly 8 times. Splitting gives 9 parts, and 9 - 1 = 8.
        Assert.Equal(8, screen.Split("FECHA: " + Ui.Yesterday).Length - 1);

        // Stop the server, then reload: the list gives way to the offline panel until a retry
        // succeeds with the server back.
        Ui.Serve(null);
        screen = Ui.Do("tap Recargar");
        Assert.Contains(Offline, screen);
        Assert.DoesNotContain("LOTO POOL", screen);
        Ui.Serve(Ui.Data());
        screen = Ui.Do("tap REINTENTAR");
        Assert.Contains("LOTO POOL", screen);
        Assert.DoesNotContain(Offline, screen);
    }

    [Fact]
    public void LastResultsOpenedWithNothingLoadedReachesItsNoInternetPanel()
    {
        Ui.Start(null);
        Assert.Contains(Offline, Ui.Do("menu Últimos Resultados"));
        // Checks that no "[fallo]" line was recorded while opening the page with nothing loaded.
        Assert.DoesNotContain("[fallo]", Ui.Shown);
    }

    [Fact]
    public void HistoryFiltersDrawsByGameAndNacionalBySession()
    {
        Ui.Start(Ui.Data());
        var screen = Ui.Do("menu Histórico");
        // History opens on today's date, and Ui.Data has no draws dated today. The result is an
        // alert, an empty list, and the all-games button marked with "*".
        Assert.Contains("No se han publicado resultados para el día de HOY", Ui.Shown);
        Assert.Contains("(stackAll allbutton.png) *", screen);
        Assert.Contains("(lista vacía)", screen);

        // From three days ago, all 11 draws in Ui.Data fall in range. They are numbered 1 to 11,
        // so "11." shows up but "12." does not.
        screen = Ui.Do("type entryFrom " + Ui.ThreeDaysAgo);
        Assert.Contains("11. ", screen);
        Assert.DoesNotContain("12. ", screen);

        // The Nacional filter keeps only the TARDE session: draws 2405 and 2399, whose numbers the
        // server joins with " - ". Only two entries remain, so no "3." appears.
        screen = Ui.Do("tap stackNacionalGanamas");
        Assert.Contains("(stackNacionalGanamas loteriaganamas.png) *", screen);
        Assert.Contains("TANDA: TARDE SORTEO #: 2405 61 - 02 - 35", screen);
        Assert.Contains("TANDA: TARDE SORTEO #: 2399 10 - 20 - 30", screen);
        Assert.DoesNotContain("NOCHE", screen);
        Assert.DoesNotContain("3. ", screen);

        screen = Ui.Do("tap stackLoto");
        // The LOTO filter leaves draws 2401 and 2398. History is served newest first, so the older
        // draw is second.
        Assert.Contains("2. LOTO FECHA: " + Ui.ThreeDaysAgo, screen);
        Assert.DoesNotContain("NACIONAL", screen);

        // Moving the end date to three days ago drops yesterday's LOTO draw 2401.
        screen = Ui.Do("type dateTo " + Ui.ThreeDaysAgo);
        Assert.Contains("<entryTo: " + Ui.ThreeDaysAgo + ">", screen);
        Assert.DoesNotContain("2401", screen);
    }

    [Fact]
    public void HistoryAlertsForAnEmptyRangeAndAFromDateAfterTheToDate()
    {
        Ui.Start(Ui.Data());
        Ui.Do("menu Histórico");
        var twoDaysAgo = DateTime.Today.AddDays(-2).ToString("dd/MM/yyyy");
        Ui.Do("type entryFrom " + twoDaysAgo);
        Ui.Do("type entryTo " + twoDaysAgo);
        // No draw is dated two days ago, so a range of that single day raises the no-results alert
        // quoting both dates.
        Assert.Contains($"No se encontraron resultados desde {twoDaysAgo} hasta {twoDaysAgo}", Ui.Shown);

        // A start date of today, after the end date of two days ago, raises a different alert.
        Ui.Do("type entryFrom " + DateTime.Today.ToString("dd/MM/yyyy"));
        Assert.Contains("La fecha de búsqueda inicial no puede ser posterior a la final.", Ui.Shown);
    }

    [Fact]
    public void HistoryReadsItsDayFirstDatesOnAMonthFirstPhone()
    {
        Ui.Start(Ui.Data());
        var phoneCulture = Ui.Run(() => CultureInfo.CurrentCulture);
        // The culture is switched on the UI thread and restored in finally, so later tests see the
        // phone's own culture.
        Ui.Run(() => CultureInfo.CurrentCulture = new CultureInfo("en-US"));
        try
        {
            Ui.Do("menu Histórico");
            // Day 13 can't be read as a month; from then to today every draw is in range.
            var screen = Ui.Do($"type entryFrom 13/12/{DateTime.Today.Year - 1}");
            // Parsed day first, the range runs from last December through today and covers all 11
            // draws.
            Assert.Contains("11. ", screen);
            Assert.DoesNotContain("No se encontraron resultados", Ui.Shown);
        }
        finally
        {
            Ui.Run(() => CultureInfo.CurrentCulture = phoneCulture);
        }
    }

    [Fact]
    public void HistoryRetryAfterServerDownShowsTheContentAgain()
    {
        Ui.Start(null);
        var screen = Ui.Do("menu Histórico");
        Assert.Contains(Offline, screen);
        // While offline, the date fields are replaced by the offline panel.
        Assert.DoesNotContain("<entryFrom:", screen);
        Ui.Serve(Ui.Data());
        screen = Ui.Do("tap REINTENTAR");
        Assert.Contains("<entryFrom:", screen);
        Assert.DoesNotContain(Offline, screen);
    }

    [Fact]
    public void WinnersTabsListEachGamesWinnersOrAlertWhenThereAreNone()
    {
        Ui.Start(Ui.Data());
        var screen = Ui.Do("menu Ganadores");
        // Each winner line combines the entry's number_winner with its text p0 and p1. The two
        // lines come from the LOTO tab and the SUPER KINO TV tab.
        Assert.Contains("1. Ganador #7 LOTO + LOTOMÁS Premio: RD$ 45,000,000", screen);
        Assert.Contains("1. Ganador #3 10 ACIERTOS Premio: RD$ 1,000,000", screen);
        Assert.DoesNotContain("No se encontraron resultados", Ui.Shown);

        Ui.Start(Ui.Data(winners: false));
        Ui.Do("menu Ganadores");
        // With an empty winners list, each of the two tabs raises the no-results alert, so the
        // alert text appears exactly twice.
        Assert.Equal(2, Ui.Shown.Split("No se encontraron resultados...").Length - 1);
    }

    [Fact]
    public void HowToPlayOpensAGameAndItsResults()
    {
        Ui.Start(Ui.Data());
        var screen = Ui.Do("menu ¿Cómo Jugar?");
        Assert.Contains("9. Súper Palé", screen);
        // Selecting the second game opens its rules as a modal, and close.png dismisses it back to
        // the list.
        screen = Ui.Do("select 2");
        Assert.Contains("(modal)", screen);
        Assert.Contains("séptimo bolo que debes acertar del 1 al 10", screen);
        screen = Ui.Do("tap close.png");
        Assert.DoesNotContain("(modal)", screen);
        Assert.Contains("9. Súper Palé", screen);

        Ui.Do("select 1");
        // The first game's results button opens History filtered to LOTO, with both dates set to
        // yesterday. Only draw 2401 is shown, with an empty TANDA because LOTO has no session.
        screen = Ui.Do("tap Ver Resultados");
        Assert.Contains("(stackLoto loto.png) *", screen);
        Assert.Contains($"<entryFrom: {Ui.Yesterday}>", screen);
        Assert.Contains($"<entryTo: {Ui.Yesterday}>", screen);
        Assert.Contains($"1. LOTO FECHA: {Ui.Yesterday}, TANDA:  SORTEO #: 2401", screen);
        Assert.DoesNotContain("No se encontraron resultados", Ui.Shown);
    }

    [Fact]
    public void HomeButtonsOpenLastResultsHistoryAndOnlineGame()
    {
        Ui.Start(Ui.Data());
        // Each home button pushes its page, and "back" returns to home before the next one.
        Assert.Contains("LOTERÍA NACIONAL 9:00 PM", Ui.Do("tap ÚLTIMOS RESULTADOS"));
        Ui.Do("back");
        Assert.Contains("<entryFrom:", Ui.Do("tap HISTÓRICO"));
        Ui.Do("back");
        Assert.Contains("] Jugar En Línea ====", Ui.Do("tap JUGAR AHORA"));
    }

    [Fact]
    public void OnlineGameOpensThePortalOnIosAndShowsTheStoreNoticeOnAndroid()
    {
        // The platform argument goes to Phone.Start. On iOS the portal button records "[abre]
        // address" in Phone.Shown, while Android shows the store notice and no portal button.
        Ui.Start(Ui.Data(), "iOS");
        Ui.Do("tap JUGAR AHORA");
        Ui.Do("tap IR AL PORTAL");
        Assert.Contains("[abre] https://juega.elvivio.example/", Ui.Shown);

        Ui.Start(Ui.Data(), "Android");
        var screen = Ui.Do("tap JUGAR AHORA");
        Assert.Contains("lineamientos de la tienda Google Play", screen);
        Assert.DoesNotContain("IR AL PORTAL", screen);
    }

    [Fact]
    public async Task SuscribeTokenStoresTheRegistrationIdOnTheServer()
    {
        // Only the server is started, not the app. The service reaches it through ELVIVIO_URL,
        // which Ui's static constructor sets.
        Ui.Serve(Ui.Data());
        var call = new ElvivioRestService().SuscribeToken("phone-42");
        Assert.False(call.IsCompleted); // the caller is not held while the request is under way
        var answer = await call;
        Assert.Equal(200, answer.sceResponseCode);
        Assert.Equal("registration_id guardado", answer.sceResponseMsg);
        // The server keeps every registration id it accepts in its Subscribers set.
        Assert.Contains("phone-42", Ui.Server.Subscribers);

        // A null id gets the server's 400 answer, because registration_id is required.
        Assert.Equal(400, (await new ElvivioRestService().SuscribeToken(null)).sceResponseCode);
    }

    [Fact]
    public void MainPageBindsItsLoadingViewToIsLoading()
    {
        Ui.Start(Ui.Data());
        // Before anything loads, MainPage's single LoadingCustomView is hidden.
        var visible = Ui.Run(() => new MainPage().Content.LogicalChildren.OfType<LoadingCustomView>().Single().IsVisible);
        Assert.False(visible);
    }
}
