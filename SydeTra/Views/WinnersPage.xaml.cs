/*
 * Builds a winners list page that loads once on construction: if GS.Winners already holds winners
 * the query runs at once, otherwise connectivity is checked on a background task, winners are
 * fetched from ElvivioRestService into GS.Winners, and then the query runs. The list itself is
 * filled from LocalService for "LOTO/LOTOMAS", not from GS.Winners. A failed check or fetch shows
 * stackNoInternet instead. lc drives the loading overlay through binding, so its text and flag are
 * set around each slow step.
 */
using SydeTra.Models;
using static SydeTra.Models.WinnerModel;
using SydeTra.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SydeTra.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinnersPage : ContentPage
    {
        /// <summary>
        /// lc becomes the binding context of viewLoading, so changes to IsLoading and LoadingText
        /// show in that view.
        /// </summary>
        FENRELIA.BELRAVEL.LoadingFramework lc = new FENRELIA.BELRAVEL.LoadingFramework();
        List<Winner> winnersData = new List<Winner>();
        public WinnersPage()
        {
            InitializeComponent();
            lc.IsLoading = false;
            // This has to follow InitializeComponent, which creates viewLoading.
            this.viewLoading.BindingContext = lc;
            CheckResults();
        }


        void CheckResults()
        {
            try
            {
                // A non-null winners list counts as already loaded, so no connectivity check or
                // fetch is made.
                if (GS.Winners.winners != null)
                {
                    ChangeInternetStatus(true);
                }
                else
                {
                    CheckInternet();
                }
            }
            catch (Exception ex) { FENRELIA.BELRAVEL.DebugMessage("winners", ex.Message); }
        }

        async void CheckInternet()
        {
            lc.LoadingText = "Revisando su conexión a internet...";
            lc.IsLoading = true;

            try
            {
                var conection = await System.Threading.Tasks.Task.Run(() => FENRELIA.BELRAVEL.IsConnectToInternet());
                if (conection)
                {
                    lc.IsLoading = false;
                    lc.LoadingText = "Cargando histórico...";
                    lc.IsLoading = true;
                    // The fetch result replaces GS.Winners, so a later call to CheckResults takes
                    // the branch that skips the network.
                    GS.Winners = await System.Threading.Tasks.Task.Run(() => new ElvivioRestService().GetWinners());
                    ChangeInternetStatus(true);
                }
                else
                {
                    ChangeInternetStatus(false);
                }
            }
            catch (Exception e) { FENRELIA.BELRAVEL.DebugMessage("winners", e.Message); ChangeInternetStatus(false); }
            finally { this.lc.IsLoading = false; }
        }

        void ChangeInternetStatus(bool _status)
        {
            // True hides the banner and starts the query; false only shows the banner and leaves
            // the list as it was.
            if (_status)
            {
                this.stackNoInternet.IsVisible = false;
                ExecuteQuery();
            }
            else
            {
                this.stackNoInternet.IsVisible = true;
            }
        }

        async void ExecuteQuery()
        {
            lc.LoadingText = "Cargando Ganadores de LOTO/LOTOMAS/SUPER LOTOMAS...";
            lc.IsLoading = true;

            try
            {
                winnersData = new List<Winner>();

                // If the service returned null, the Count check below would throw and the catch
                // would only log it.
                winnersData = await System.Threading.Tasks.Task.Run(() => new LocalService().GetWinners("LOTO/LOTOMAS"));

                if (winnersData.Count == 0)
                {
                    // An empty result still goes on to the refresh below, so the list ends up
                    // empty.
                    await DisplayAlert("ELVIVIO", "No se encontraron resultados...", "OK");
                }

                this.listView.BeginRefresh();

                // Clearing and hiding the list before the 400 ms delay makes the new items appear
                // through a 2000 ms fade from opacity 0 to 1.
                this.listView.ItemsSource = null;
                this.listView.Opacity = 0;

                await System.Threading.Tasks.Task.Delay(400);

                this.listView.ItemsSource = winnersData;

                await listView.FadeTo(1, 2000);

                this.listView.EndRefresh();
            }
            catch (Exception e) { FENRELIA.BELRAVEL.DebugMessage("winners", e.Message); }
            finally { this.lc.IsLoading = false; }
        }

        /// <summary>
        /// Goes straight to the connectivity check and fetch, without the GS.Winners test that
        /// CheckResults makes.
        /// </summary>
        private void Button_CheckInternet(object sender, EventArgs e)
        {
            CheckInternet();
        }
    }
}
