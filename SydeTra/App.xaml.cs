/*
 * Builds the Xamarin.Forms application, making an MdPage its root page, and leaves the start,
 * sleep and resume lifecycle hooks empty.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SydeTra.Views;
using SydeTra.Views.Home;

namespace SydeTra
{
    public partial class App : Application
    {
        public App()
        {
            // Loads App's XAML first, so its resources exist before the root page is built.
            InitializeComponent();

            MainPage = new MdPage();
        }

        protected override void OnStart()
        {
            // start of app
        }

        protected override void OnSleep()
        {
            // sleep mode
        }

        protected override void OnResume()
        {
            // awake!
        }
    }
}
