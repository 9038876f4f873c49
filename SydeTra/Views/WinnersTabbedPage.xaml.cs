/*
 * Builds a tabbed page in code with two winners tabs, each given a title and an icon.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SydeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class WinnersTabbedPage : TabbedPage
    {
        public WinnersTabbedPage()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            var winners = new WinnersPage();
            winners.Title = "LOTO/LOTOMAS/SÚPERMÁS";
            winners.Icon = "loto.png";
            this.Children.Add(winners);

            var kinowinners = new KinoWinnersPage();
            kinowinners.Title = "SUPER KINO TV";
            kinowinners.Icon = "kinotv.png";
            this.Children.Add(kinowinners);
        }
    }
}
