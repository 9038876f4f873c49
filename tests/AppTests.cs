using System.Linq;
using SydeTra;
using SydeTra.Views.Home;
using Xamarin.Forms;
using Xunit;

public class AppTests
{
    [Fact]
    public void AppStartsOnMdPageWithTheSixMenuEntries()
    {
        Ui.Start(Ui.Data());
        var menu = Ui.Do("menu");
        Assert.IsType<MdPage>(Ui.Run(() => Application.Current.MainPage));
        foreach (var entry in new[] { "1. Inicio", "2. Últimos Resultados", "3. Histórico", "4. Ganadores", "5. ¿Cómo Jugar?", "6. Rayaditos" })
            Assert.Contains(entry, menu);
        Assert.DoesNotContain("7.", menu);
    }
}
