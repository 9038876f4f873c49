using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SydeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnlineGamePage : ContentPage
    {
        public OnlineGamePage()
        {
            InitializeComponent();
            // On Android the button is hidden and stackLine shown, so the page offers no in-app
            // way to open the site.
            if (GS.ActualOS == "Android")
            {
                stackLine.IsVisible  = true;
                btnGo.IsVisible = false;
                // A Spanish notice asks Android users to open the link in their own browser.
                lblData.Text =
                    "Cumpliendo con los lineamientos de la tienda Google Play para los dispositivos Android, nuestros usuarios deben ir directamente a su navegador de preferencia y abrir nuestro enlace a Juega ELVIVIO para ejecutar sus jugadas en línea.";
            }
        }

        private void Button_OnClicked(object sender, EventArgs e)
        {
            // Device.OpenUri passes the fixed address to the platform, which opens it outside the
            // app.
            var uri = new Uri("https://juega.elvivio.example");
            Device.OpenUri(uri);
        }
    }
}
