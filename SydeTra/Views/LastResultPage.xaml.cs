/*
 * Shows the last results kept in GS.AllGames. The constructor binds lc to viewLoading and hides
 * the eight result views. It then reuses GS.AllGames if its Loto.Acumulado is filled, or else
 * calls CheckInternet, which tests the connection and fetches through ElvivioRestService off the
 * UI thread. ChangeInternetStatus swaps stackContent and stackNoInternet and, on success, binds
 * the page and runs AnimAll. The Reload item repeats CheckInternet.
 */
using SydeTra.Models;
using SydeTra.Services;
using FENRELIA;
using FENRELIA.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SydeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LastResultPage : ContentPage
    {
        BELRAVEL.LoadingFramework lc = new BELRAVEL.LoadingFramework();
        public LastResultPage()
        {
            InitializeComponent();

            viewLoading.BindingContext = lc;
            lc.IsLoading = false;

            // Only AnimAll brings these opacities back to 1, so if ChangeInternetStatus(true)
            // never runs, the eight views stay invisible even after stackContent is shown.
            OpacyAll();

            CheckResults();
        }

        //Back button pressed
        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }

        private async void OpacyAll()
        {
            frameLoto.Opacity = 0;
            frmKino.Opacity = 0;
            frmQuiniela.Opacity = 0;
            frmReal.Opacity = 0;
            frmNacional1.Opacity = 0;
            frmNacional2.Opacity = 0;
            frmLotoPool.Opacity = 0;
            frmPega.Opacity = 0;
        }

        /// <summary>
        /// For each view, the fade to 1 starts unawaited and runs alongside the moves. The view
        /// jumps 100 down at once, rises to -20 over 400 ms, then settles at 0 over 150 ms. The
        /// views go strictly one after another: 550 ms each, about 4.4 s for all eight.
        /// </summary>
        private async void AnimAll()
        {
            //Position Y
            int ypos1 = 100;
            int ypos2 = -20;

            //Duration
            uint an1 = 400;
            uint an2 = 150;

            frameLoto.FadeTo(1, an2);
            await frameLoto.TranslateTo(0, ypos1, 0);
            await frameLoto.TranslateTo(0, ypos2, an1);
            await frameLoto.TranslateTo(0, 0, an2);

            frmKino.FadeTo(1, an2);
            await frmKino.TranslateTo(0, ypos1, 0);
            await frmKino.TranslateTo(0, ypos2, an1);
            await frmKino.TranslateTo(0, 0, an2);

            frmQuiniela.FadeTo(1, an2);
            await frmQuiniela.TranslateTo(0, ypos1, 0);
            await frmQuiniela.TranslateTo(0, ypos2, an1);
            await frmQuiniela.TranslateTo(0, 0, an2);

            frmReal.FadeTo(1, an2);
            await frmReal.TranslateTo(0, ypos1, 0);
            await frmReal.TranslateTo(0, ypos2, an1);
            await frmReal.TranslateTo(0, 0, an2);

            frmNacional1.FadeTo(1, an2);
            await frmNacional1.TranslateTo(0, ypos1, 0);
            await frmNacional1.TranslateTo(0, ypos2, an1);
            await frmNacional1.TranslateTo(0, 0, an2);

            frmNacional2.FadeTo(1, an2);
            await frmNacional2.TranslateTo(0, ypos1, 0);
            await frmNacional2.TranslateTo(0, ypos2, an1);
            await frmNacional2.TranslateTo(0, 0, an2);

            frmLotoPool.FadeTo(1, an2);
            await frmLotoPool.TranslateTo(0, ypos1, 0);
            await frmLotoPool.TranslateTo(0, ypos2, an1);
            await frmLotoPool.TranslateTo(0, 0, an2);

            frmPega.FadeTo(1, an2);
            await frmPega.TranslateTo(0, ypos1, 0);
            await frmPega.TranslateTo(0, ypos2, an1);
            await frmPega.TranslateTo(0, 0, an2);
        }

        private void CheckResults()
        {
            // A non-empty Loto.Acumulado is taken to mean GS.AllGames already holds results, so no
            // network call is made. GS.AllGames, winning_numbers and Loto must not be null here,
            // since nothing checks them.
            if (!String.IsNullOrEmpty(GS.AllGames.winning_numbers.Loto.Acumulado))
            {
                ChangeInternetStatus(true);
            }
            else
            {
                CheckInternet();
            }
        }

        private async void CheckInternet()
        {
            lc.LoadingText = "Revisando su conexión a internet...";
            lc.IsLoading = true;

            try
            {
                bool connection = await Task.Run(() => BELRAVEL.IsConnectToInternet());

                if (connection)
                {
                    lc.IsLoading = false;
                    lc.IsLoading = true;
                    lc.LoadingText = "Cargando últimos resultados...";

                    // The reply replaces GS.AllGames even when its Acumulado is empty. The same
                    // test as in CheckResults then picks content or the offline panel. Any
                    // exception from the check, the fetch or the null chain lands in the catch and
                    // shows the offline panel.
                    GS.AllGames = await Task.Run(() => new ElvivioRestService().GetLastGamesResults());

                    if (!String.IsNullOrEmpty(GS.AllGames.winning_numbers.Loto.Acumulado))
                    {
                        ChangeInternetStatus(true);
                    }
                    else
                    {
                        ChangeInternetStatus(false);
                    }


                }
                else
                {
                    ChangeInternetStatus(false);
                }

            }
            catch (Exception es)
            {
                BELRAVEL.DebugMessage("HOME", es.Message);
                ChangeInternetStatus(false);
            }
            finally
            {
                // Runs on every path, so the spinner is cleared after success, an offline answer
                // or an exception.
                lc.IsLoading = false;
            }
        }

        private void ChangeInternetStatus(bool _status)
        {
            if (_status)
            {
                stackNoInternet.IsVisible = false;
                stackContent.IsVisible = true;

                // The XAML bindings read from winning_numbers. The false branch only swaps panels
                // and leaves any earlier BindingContext in place.
                BindingContext = GS.AllGames.winning_numbers;
                AnimAll();
            }
            else
            {
                stackNoInternet.IsVisible = true;
                stackContent.IsVisible = false;
            }
        }

        //Reload
        private void MenuItem_OnClicked(object sender, EventArgs e)
        {
            // Unlike the constructor, Reload always goes to the network, even when results are
            // already held.
            CheckInternet();
        }
    }
}
