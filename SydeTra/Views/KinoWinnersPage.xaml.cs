/*
 * Shows the winners filtered by "SUPER KINO TV" from LocalService, downloading winner data first
 * only when none is held yet. The constructor binds the lc loading indicator and calls
 * CheckResults, which goes straight to the list when Winners.winners is set and otherwise runs
 * CheckInternet. CheckInternet tests connectivity and fetches winners on background tasks, then
 * ChangeInternetStatus either hides the no-internet panel and runs ExecuteQuery or shows that
 * panel. Each step sets lc's text and IsLoading, and the retry button reruns CheckInternet.
 */
using System;
using System.Collections.Generic;
using static SydeTra.Models.WinnerModel;
using SydeTra.Services;
using FENRELIA;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SydeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KinoWinnersPage : ContentPage
    {
        FENRELIA.BELRAVEL.LoadingFramework lc = new FENRELIA.BELRAVEL.LoadingFramework();
        List<Winner> winnersData = new List<Winner>();

        public KinoWinnersPage()
        {
            InitializeComponent();

            // The indicator starts hidden, so it appears only once a later step sets IsLoading.
            lc.IsLoading = false;

            viewLoading.BindingContext = lc;

            CheckResults();
        }

        private void CheckResults()
        {
            try
            {
                // A non-null winners list skips the connectivity check and the remote download.
                if (GS.Winners.winners != null)
                    ChangeInternetStatus(true);
                else
                    CheckInternet();
            }
            catch (Exception ex)
            {
                FENRELIA.BELRAVEL.DebugMessage("winners", ex.Message);
            }
        }

        private async void CheckInternet()
        {
            lc.LoadingText = "Revisando su conexión a internet...";
            lc.IsLoading = true;

            try
            {
                // The connectivity check and the download below run through Task.Run, so their
                // blocking work stays off the UI thread.
                bool resultInternet = await System.Threading.Tasks.Task.Run(() => BELRAVEL.IsConnectToInternet());
                if (resultInternet)
                {
                    lc.IsLoading = false;

                    lc.LoadingText = "Cargando histórico...";
                    lc.IsLoading = true;

                    GS.Winners = await System.Threading.Tasks.Task.Run(() => new ElvivioRestService().GetWinners());

                    ChangeInternetStatus(true);
                }
                else
                {
                    // When offline, GS.Winners is left unchanged and the retry panel is shown.
                    ChangeInternetStatus(false);
                }
            }
            catch (Exception ex)
            {
                FENRELIA.BELRAVEL.DebugMessage("winners", ex.Message);

                ChangeInternetStatus(false);
            }
            finally
            {
                // This finally block hides the indicator on the success, offline and exception
                // paths alike.
                lc.IsLoading = false;
            }
        }

        private void ChangeInternetStatus(bool _status)
        {
            if (_status)
            {
                stackNoInternet.IsVisible = false;
                ExecuteQuery();
            }
            else
            {
                stackNoInternet.IsVisible = true;
            }
        }

        private async void ExecuteQuery()
        {
            lc.LoadingText = "Cargando Ganadores de SUPER KINO TV...";
            lc.IsLoading = true;

            try
            {
                winnersData = new List<Winner>();
                winnersData = await System.Threading.Tasks.Task.Run(() => new LocalService().GetWinners("SUPER KINO TV"));

                // An empty result only adds an alert, and the empty list is still bound below.
                if (winnersData.Count == 0)
                    await DisplayAlert("ELVIVIO", "No se encontraron resultados...", "OK");

                listView.BeginRefresh();
                // Clearing the source and waiting 400 ms before binding the new data at opacity 0
                // lets the list fade in over 1000 ms.
                listView.ItemsSource = null;
                await System.Threading.Tasks.Task.Delay(400);
                listView.Opacity = 0;
                listView.ItemsSource = winnersData;
                await listView.FadeTo(1, 1000);
                listView.EndRefresh();
            }
            catch (Exception ex)
            {
                FENRELIA.BELRAVEL.DebugMessage("winners", ex.Message);
            }
            finally
            {
                lc.IsLoading = false;
            }
        }

        void Button_CheckInternet(System.Object sender, System.EventArgs e)
        {
            CheckInternet();
        }
    }
}
