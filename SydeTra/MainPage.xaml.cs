/*
 * Main page code-behind that binds the page to a LoadingFramework and starts with loading off.
 */
using static FENRELIA.BELRAVEL;
using Xamarin.Forms;

namespace SydeTra
{
    public partial class MainPage : ContentPage
    {
        private LoadingFramework lc = new LoadingFramework();

        public MainPage()
        {
            InitializeComponent();
            BindingContext = lc;
            lc.IsLoading = false;
        }
    }
}
