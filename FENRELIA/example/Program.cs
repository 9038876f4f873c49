// FENRELIA used as a caller would, on the phone-platform stand-in: each call and what it returns or shows.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using FENRELIA;
using FENRELIA.Controllers;
using FENRELIA.Models;
using FENRELIA.ViewModels;
using FENRELIA.Views;
using PhonePlatform;
using Xamarin.Forms;

/// <summary>
/// Calls each public BELRAVEL helper and the FENRELIA views in turn and prints what each one
/// returns or shows, under the app's Spanish labels.
/// </summary>
public static class Program
{
    static void Main()
    {
        // DBAccess keeps scedb.db in the user's documents folder: here a temporary one.
        var home = Directory.CreateTempSubdirectory("fenrelia").FullName;
        Directory.CreateDirectory(Path.Combine(home, "Documents"));
        Environment.SetEnvironmentVariable("HOME", home);
        Phone.Start("Android");

        var carousel = Phone.Run(() => new CarouselViewTemplate());
        var notify = Phone.Run(() => new ScreenNotifyView());
        var loading = Phone.Run(() => new LoadingCustomView());
        Phone.Run(() => new Application { MainPage = new ContentPage { Content = new StackLayout { Children = { carousel, notify, loading } } } });

        Console.WriteLine("== Carrusel ==");
        // Subscribes before any tap, so the "Open" message that CarouselViewModel sends with an
        // item prints that item's title and link.
        MessagingCenter.Subscribe<CarouselViewModel, CarouselItems>(carousel, "Open", (model, item) => Console.WriteLine($"Open: {item.Title} ({item.UrlOrLink})"));
        // Two inputs: a JSON array with two items, the second without UrlOrLink, and an empty
        // string. The output shows what GetCarouselItems builds in each case.
        foreach (var json in new[] { "[{\"Title\":\"Loto\",\"ImageUrl\":\"loto.png\",\"UrlOrLink\":\"link:historico\"},{\"Title\":\"Kino\",\"ImageUrl\":\"kino.png\"}]", "" })
        {
            var model = new BELRAVEL.CarouselFramework().GetCarouselItems(json);
            // Each model becomes the carousel's binding context before its titles and dots are
            // printed.
            Phone.Run(() => carousel.BindingContext = model);
            Console.WriteLine($"GetCarouselItems({(json.Length > 0 ? "json" : "vacío")}): {string.Join(", ", model.AllCarouselItems.Select(i => i.Title))}");
            Console.WriteLine("  indicadores: " + Indicators(carousel));
        }
        // Moves the CarouselView named carousels to index 2. The dots printed next show whether
        // the indicator row follows the position.
        Phone.Run(() => carousel.FindByName<CarouselView>("carousels").Position = 2);
        Console.WriteLine("Position = 2 -> indicadores: " + Indicators(carousel));
        // Taps index 1 of the model bound last, which is the one built from the empty string.
        Phone.Run(() => Tap(carousel, 1));

        Console.WriteLine("== Enlaces del banner ==");
        // Runs every item built from the empty input through EvalBannerItem. Items with no link
        // print null, because EvalBannerItem returns null for them.
        foreach (var item in new BELRAVEL.CarouselFramework().GetCarouselItems("").AllCarouselItems)
        {
            var result = Phone.Run(() => BELRAVEL.CarouselFramework.EvalBannerItem(item));
            Console.WriteLine($"EvalBannerItem({item.UrlOrLink ?? "sin enlace"}): {(result == null ? "null" : result.Type + " " + result.Value)}");
        }

        Console.WriteLine("== Avisos ==");
        // One LoadingFramework serves both the notify view and the loading view, as HistoryPage
        // does with its own instance.
        var control = new BELRAVEL.LoadingFramework();
        Phone.Run(() =>
        {
            notify.BindingContext = control;
            control.NotifyText = "Datos guardados";
            control.IsNotify = true;
        });
        Console.WriteLine($"IsNotify = true: visible {Phone.Run(() => notify.FindByName<StackLayout>("stackAnim").IsVisible)}, texto '{control.NotifyText}'");
        // Polls every 100 ms for at most 10 seconds (100 rounds) until IsNotify turns false. The
        // loop ends either way, and the next line prints the resulting state.
        for (var waited = 0; control.IsNotify && waited < 10000; waited += 100)
            Thread.Sleep(100);
        Console.WriteLine($"tras \"unload\": IsNotify {control.IsNotify}, visible {Phone.Run(() => notify.FindByName<StackLayout>("stackAnim").IsVisible)}");
        Phone.Run(() =>
        {
            loading.BindingContext = control;
            control.IsLoading = true;
        });
        // Shown prints only labels whose container and container's container are both visible. The
        // quotes around the second print make an empty result visible.
        Console.WriteLine("LoadingCustomView con IsLoading: " + Phone.Run(() => Shown(loading)));
        Phone.Run(() => control.IsLoading = false);
        Console.WriteLine("LoadingCustomView sin IsLoading: '" + Phone.Run(() => Shown(loading)) + "'");

        Console.WriteLine("== Ajustes (" + Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "scedb.db") + ") ==");
        // tema is inserted twice with different values to show how a repeated key is reported
        // before the update below.
        Console.WriteLine("InsertGlobalConfig(tema=claro): " + BELRAVEL.DB_GlobalConfig.InsertGlobalConfig(new GlobalConfiguration { key = "tema", value = "claro" }));
        Console.WriteLine("InsertGlobalConfig(tema=oscuro): " + BELRAVEL.DB_GlobalConfig.InsertGlobalConfig(new GlobalConfiguration { key = "tema", value = "oscuro" }));
        Console.WriteLine("InsertGlobalConfig(idioma=es): " + BELRAVEL.DB_GlobalConfig.InsertGlobalConfig(new GlobalConfiguration { key = "idioma", value = "es" }));
        Console.WriteLine("GetGlobalConfig(tema): " + BELRAVEL.DB_GlobalConfig.GetGlobalConfig("tema").value);
        Console.WriteLine("UpdateGlobalConfig(tema, oscuro): " + BELRAVEL.DB_GlobalConfig.UpdateGlobalConfig("tema", "oscuro"));
        Console.WriteLine("GetAllGlobalConfig: " + string.Join(", ", BELRAVEL.DB_GlobalConfig.GetAllGlobalConfig().Select(c => c.key + "=" + c.value)));
        Console.WriteLine("DeleteGlobalConfig(idioma): " + BELRAVEL.DB_GlobalConfig.DeleteGlobalConfig("idioma"));
        // The ?. and ?? keep this line from throwing if the deleted key comes back as null.
        Console.WriteLine("GetGlobalConfig(idioma): " + (BELRAVEL.DB_GlobalConfig.GetGlobalConfig("idioma")?.value ?? "null"));

        Console.WriteLine("== Tablas y filas ==");
        // CartItemModel's table is created, listed, given one row, emptied and dropped, in that
        // order.
        Console.WriteLine("CreateTable<CartItemModel>: " + BELRAVEL.BELRAVEL_DB.Tables<CartItemModel>.CreateTable());
        Console.WriteLine("GetAllTables: " + string.Join(", ", BELRAVEL.BELRAVEL_DB.Tables<CartItemModel>.GetAllTables().Cast<SQLite.TableMapping>().Select(t => t.TableName)));
        // cartitem_id is not set here. The listing prints whatever id the stored row carries.
        var row = new CartItemModel { product_item = "boleto loto", qty = 2 };
        Console.WriteLine("InsertDataToTable: " + BELRAVEL.BELRAVEL_DB.Operations<CartItemModel>.InsertDataToTable(row));
        Console.WriteLine("GetAllDataFromTable: " + string.Join(", ", BELRAVEL.BELRAVEL_DB.Operations<CartItemModel>.GetAllDataFromTable().Select(r => $"#{r.cartitem_id} {r.product_item} x{r.qty}")));
        // Deletes using the same object that was inserted. The count below shows how many rows
        // remain.
        Console.WriteLine("DeleteDataFromTable: " + BELRAVEL.BELRAVEL_DB.Operations<CartItemModel>.DeleteDataFromTable(row));
        Console.WriteLine("GetAllDataFromTable: " + BELRAVEL.BELRAVEL_DB.Operations<CartItemModel>.GetAllDataFromTable().Count + " filas");
        Console.WriteLine("DeleteTable<CartItemModel>: " + BELRAVEL.BELRAVEL_DB.Tables<CartItemModel>.DeleteTable());

        Console.WriteLine("== MD5 ==");
        Console.WriteLine("ChangeStringToMD5(\"hola\"): " + BELRAVEL.Encrytation.ChangeStringToMD5("hola"));
    }

    /// <summary>The carousel's dots: ● where the selected image shows, ○ elsewhere.</summary>
    public static string Indicators(CarouselViewTemplate carousel) => Phone.Run(() =>
        string.Join(" ", carousel.FindByName<CarouselIndicators>("Indicators").Children.Cast<Image>()
            .Select(i => ((FileImageSource)i.Source).File == "selected_circle.png" ? "●" : "○")));

    /// <summary>Taps the carousel item at the index, as a finger on its picture.</summary>
    public static void Tap(CarouselViewTemplate carousel, int index)
    {
        // Builds a new cell from the CarouselView's ItemTemplate instead of looking for a rendered
        // one.
        var view = carousel.FindByName<CarouselView>("carousels");
        var item = (View)view.ItemTemplate.CreateContent();
        // The cell is placed under the carousel and gets the model item at the index as its
        // binding context, as the template would receive it.
        item.Parent = view;
        item.BindingContext = ((CarouselViewModel)carousel.BindingContext).AllCarouselItems[index];
        // Single() throws unless the template holds exactly one BoxView, and again unless that box
        // has exactly one TapGestureRecognizer.
        var box = item.LogicalChildren.OfType<BoxView>().Single();
        // SendTapped raises the recognizer's Tapped handling as if the box had been touched.
        box.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(box);
    }

    /// <summary>
    /// Assumes every label's container sits inside another VisualElement; a label without one makes
    /// the cast or the IsVisible read throw.
    /// </summary>
    public static string Shown(View view) =>
        string.Join(" ", view.Descendants().OfType<Label>().Where(l => l.Parent is VisualElement p && p.IsVisible && ((VisualElement)p.Parent).IsVisible).Select(l => l.Text));
}
