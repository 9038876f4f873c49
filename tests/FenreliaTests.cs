using System;
using System.IO;
using System.Linq;
using System.Threading;
using FENRELIA;
using FENRELIA.Models;
using FENRELIA.ViewModels;
using FENRELIA.Views;
using PhonePlatform;
using Xamarin.Forms;
using Xunit;

public class FenreliaTests
{
    public FenreliaTests()
    {
        // DBAccess keeps scedb.db in the documents folder: a new temporary one for each test.
        var home = Directory.CreateTempSubdirectory("fenrelia-test").FullName;
        Directory.CreateDirectory(Path.Combine(home, "Documents"));
        Environment.SetEnvironmentVariable("HOME", home);
        Phone.Start("Android");
    }

    /// <summary>
    /// Places the view on a new Application's main page on the UI thread, so it has a page and an
    /// app around it, then returns that same view.
    /// </summary>
    static T OnPage<T>(T view) where T : View
    {
        Phone.Run(() => new Application { MainPage = new ContentPage { Content = view } });
        return view;
    }

    [Fact]
    public void CarouselShowsItemsMovesIndicatorsAndOpensTheTappedItem()
    {
        var carousel = OnPage(Phone.Run(() => new CarouselViewTemplate()));
        // The JSON holds two items, and only the first carries a link.
        var model = new BELRAVEL.CarouselFramework().GetCarouselItems("[{\"Title\":\"Loto\",\"UrlOrLink\":\"link:historico\"},{\"Title\":\"Kino\"}]");
        Phone.Run(() => carousel.BindingContext = model);
        Assert.Equal(new[] { "Loto", "Kino" }, model.AllCarouselItems.Select(i => i.Title));
        // The indicators show one dot per item, filled at the current position (0 here).
        Assert.Equal("● ○", Program.Indicators(carousel));

        model = new BELRAVEL.CarouselFramework().GetCarouselItems("");
        Phone.Run(() => carousel.BindingContext = model);
        // An empty string yields the three default zoo items.
        Assert.Equal(new[] { "Woodland Park Zoo", "Cleveland Zoo", "Phoenix Zoo" }, model.AllCarouselItems.Select(i => i.Title));
        Phone.Run(() => carousel.FindByName<CarouselView>("carousels").Position = 2);
        // Position 2 fills the third dot.
        Assert.Equal("○ ○ ●", Program.Indicators(carousel));

        CarouselItems opened = null;
        // Tapping item 1 sends it as "Open" from CarouselViewModel. Unsubscribing right after
        // keeps later messages away from this test object.
        MessagingCenter.Subscribe<CarouselViewModel, CarouselItems>(this, "Open", (sender, item) => opened = item);
        Phone.Run(() => Program.Tap(carousel, 1));
        MessagingCenter.Unsubscribe<CarouselViewModel, CarouselItems>(this, "Open");
        Assert.Same(model.AllCarouselItems[1], opened);
    }

    [Fact]
    public void BannerItemsOpenTheirAddressReportTheirLinkOrGiveNull()
    {
        // The "url:" prefix splits into type and value, and the address is opened, which records
        // "[abre] address" in Phone.Shown. That list is locked because it is shared with the UI
        // thread.
        var url = Phone.Run(() => BELRAVEL.CarouselFramework.EvalBannerItem(new CarouselItems { UrlOrLink = "url:https://juega.elvivio.example/loto" }));
        Assert.Equal(("url", "https://juega.elvivio.example/loto"), (url.Type, url.Value));
        lock (Phone.Shown)
            Assert.Contains("[abre] https://juega.elvivio.example/loto", Phone.Shown);

        var link = BELRAVEL.CarouselFramework.EvalBannerItem(new CarouselItems { UrlOrLink = "link:historico" });
        Assert.Equal(("link", "historico"), (link.Type, link.Value));
        // An item with no UrlOrLink gives null.
        Assert.Null(BELRAVEL.CarouselFramework.EvalBannerItem(new CarouselItems()));

        var broken = Phone.Run(() => BELRAVEL.CarouselFramework.EvalBannerItem(new CarouselItems { UrlOrLink = "url:sin dirección" }));
        // An address that is not a valid URL still returns its type and value rather than
        // throwing.
        Assert.Equal(("url", "sin dirección"), (broken.Type, broken.Value));
    }

    [Fact]
    public void NotifyShowsFadesAndUnloadsAndLoadingViewShowsItsText()
    {
        var notify = OnPage(Phone.Run(() => new ScreenNotifyView()));
        var control = new BELRAVEL.LoadingFramework();
        // Text and flag are set in one UI-thread call, so the view shows the text as it appears.
        Phone.Run(() =>
        {
            notify.BindingContext = control;
            control.NotifyText = "Datos guardados";
            control.IsNotify = true;
        });
        var stack = notify.FindByName<StackLayout>("stackAnim");
        Assert.True(Phone.Run(() => stack.IsVisible));
        double brightest = 0;
        // Polls every 20 ms for up to 10 s while IsNotify stays set, tracking the highest opacity
        // seen. The notice must reach full opacity, then fade to 0, hide, and clear IsNotify by
        // itself.
        for (var waited = 0; control.IsNotify && waited < 10000; waited += 20)
        {
            brightest = Math.Max(brightest, Phone.Run(() => stack.Opacity));
            Thread.Sleep(20);
        }
        Assert.Equal(1, brightest);
        Assert.False(control.IsNotify);
        Assert.False(Phone.Run(() => stack.IsVisible));
        Assert.Equal(0, Phone.Run(() => stack.Opacity));

        var loading = OnPage(Phone.Run(() => new LoadingCustomView()));
        Phone.Run(() => loading.BindingContext = control);
        // Before loading, the view shows no text. Setting IsLoading shows the default
        // "Cargando...", and setting LoadingText and then IsLoading again shows the new text.
        Assert.Equal("", Phone.Run(() => Program.Shown(loading)));
        Phone.Run(() => control.IsLoading = true);
        Assert.Equal("Cargando...", Phone.Run(() => Program.Shown(loading)));
        Phone.Run(() => { control.LoadingText = "Guardando..."; control.IsLoading = true; });
        Assert.Equal("Guardando...", Phone.Run(() => Program.Shown(loading)));
    }

    [Fact]
    public void SettingsStoreInsertsGetsUpdatesDeletesAndRefusesADuplicateKey()
    {
        // Successful operations return "OK". A duplicate key returns SQLite's error text instead
        // of throwing, and the first value is kept.
        Assert.Equal("OK", BELRAVEL.DB_GlobalConfig.InsertGlobalConfig(new GlobalConfiguration { key = "tema", value = "claro" }));
        Assert.Equal("OK", BELRAVEL.DB_GlobalConfig.InsertGlobalConfig(new GlobalConfiguration { key = "idioma", value = "es" }));
        Assert.Contains("UNIQUE constraint failed", BELRAVEL.DB_GlobalConfig.InsertGlobalConfig(new GlobalConfiguration { key = "tema", value = "oscuro" }));
        Assert.Equal("claro", BELRAVEL.DB_GlobalConfig.GetGlobalConfig("tema").value);

        Assert.Equal("OK", BELRAVEL.DB_GlobalConfig.UpdateGlobalConfig("tema", "oscuro"));
        // Listing returns the rows in insertion order, with the updated value.
        Assert.Equal(new[] { "tema=oscuro", "idioma=es" }, BELRAVEL.DB_GlobalConfig.GetAllGlobalConfig().Select(c => c.key + "=" + c.value));

        Assert.Equal("OK", BELRAVEL.DB_GlobalConfig.DeleteGlobalConfig("idioma"));
        Assert.Null(BELRAVEL.DB_GlobalConfig.GetGlobalConfig("idioma"));
        // The database file lands in MyDocuments under the temporary home.
        Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "scedb.db")));
    }

    [Fact]
    public void TablesAndRowsAreCreatedListedInsertedReadAndDeleted()
    {
        Assert.Equal("OK", BELRAVEL.BELRAVEL_DB.Tables<CartItemModel>.CreateTable());
        // GetAllTables yields objects that cast to SQLite.TableMapping, and the new table is among
        // them.
        Assert.Contains("CartItemModel", BELRAVEL.BELRAVEL_DB.Tables<CartItemModel>.GetAllTables().Cast<SQLite.TableMapping>().Select(t => t.TableName));

        var row = new CartItemModel { product_item = "boleto loto", qty = 2 };
        Assert.Equal("OK", BELRAVEL.BELRAVEL_DB.Operations<CartItemModel>.InsertDataToTable(row));
        // A second row with the same product_item is refused with a UNIQUE error, leaving the
        // single row with qty 2.
        Assert.Contains("UNIQUE", BELRAVEL.BELRAVEL_DB.Operations<CartItemModel>.InsertDataToTable(new CartItemModel { product_item = "boleto loto" }));
        var rows = BELRAVEL.BELRAVEL_DB.Operations<CartItemModel>.GetAllDataFromTable();
        Assert.Equal(("boleto loto", 2), (rows.Single().product_item, rows.Single().qty));

        Assert.Equal("OK", BELRAVEL.BELRAVEL_DB.Operations<CartItemModel>.DeleteDataFromTable(row));
        Assert.Empty(BELRAVEL.BELRAVEL_DB.Operations<CartItemModel>.GetAllDataFromTable());
        Assert.Equal("OK", BELRAVEL.BELRAVEL_DB.Tables<CartItemModel>.DeleteTable());
    }

    [Fact]
    public void Md5IsTheLowerCaseHexDigestOfTheText()
    {
        // The result is the 32-character lower-case hexadecimal form of the digest.
        Assert.Equal("4d186321c1a7f0f354b297e8914ab240", BELRAVEL.Encrytation.ChangeStringToMD5("hola"));
    }
}
