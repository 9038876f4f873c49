/*
 * Home page code-behind that checks connectivity, loads the latest game results into GS.AllGames
 * and then either shows the jackpot panel with an entry animation or a no-internet panel. One
 * loading object, lc, drives the overlay bound to viewLoading; each async action turns it on and
 * clears it in a finally block. The constructor starts CheckInternet, which returns at its first
 * await, so OpacyAll hides both panels before AnimAll later fades them in. Button handlers rerun
 * the check, call the REST service or push other pages.
 */
using SydeTra.CustomViews;
using SydeTra.Models;
using SydeTra.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FENRELIA;

namespace SydeTra.Views.Home
{
    /// <summary>
    /// classe de carga del home de la app 
    /// 
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MdPageDetail : ContentPage
    {
        /// <summary>
        /// Shared loading state bound to viewLoading in the constructor; LoadingText and IsLoading
        /// are changed by the check and the button handlers.
        /// </summary>
        BELRAVEL.LoadingFramework lc = new BELRAVEL.LoadingFramework();

        public MdPageDetail()
        {
            InitializeComponent();
            viewLoading.BindingContext = lc;
            lc.IsLoading = false;
            // Platforms other than Android and iOS leave GS.ActualOS unchanged.
            if (Device.RuntimePlatform == "Android")
            {
                GS.ActualOS = "Android";
            }
            if (Device.RuntimePlatform == "iOS")
            {
                GS.ActualOS = "iOS";
            }
            CheckInternet();
            OpacyAll();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        async void OpacyAll()
        {
            stackAcum.Opacity = 0;
            frameLoto.Opacity = 0;
        }
        /// <summary>
        /// For each panel the fade to 1 over 150 ms is not awaited, so it runs alongside the moves:
        /// jump to y=100, rise to -20 over 400 ms, settle at 0 over 150 ms. That is 550 ms per
        /// panel, and frameLoto starts only after stackAcum ends.
        /// </summary>
        async void AnimAll()
        {
            int ypos1 = 100;
            int ypos2 = -20;
            uint an1 = 400;
            uint an2 = 150;

            stackAcum.FadeTo(1, an2);
            await stackAcum.TranslateTo(0, ypos1, 0);
            await stackAcum.TranslateTo(0, ypos2, an1);
            await stackAcum.TranslateTo(0, 0, an2);

            frameLoto.FadeTo(1, an2);
            await frameLoto.TranslateTo(0, ypos1, 0);
            await frameLoto.TranslateTo(0, ypos2, an1);
            await frameLoto.TranslateTo(0, 0, an2);
        }
        async void CheckInternet()
        {
            lc.LoadingText = "Revisando su conexión a internet...";
            lc.IsLoading = true;
            try
            {
                // check internet connection
                bool internetcheck = await Task.Run(() => BELRAVEL.IsConnectToInternet());
                if (internetcheck)
                {
                    lc.IsLoading = false;
                    lc.IsLoading = true;
                    lc.LoadingText = "Cargando últimos resultados...";
                    // The stored result is what ChangeInternetStatus later reads for the binding
                    // context and labels.
                    GS.AllGames = await Task.Run(() => new ElvivioRestService().GetLastGamesResults());

                    // An empty or null Acumulado counts as no data and shows the no-internet
                    // panel. A null along this chain throws and is handled by the catch below.
                    if (!string.IsNullOrEmpty(GS.AllGames.winning_numbers.Loto.Acumulado))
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
            catch (Exception ex)
            {
                // Any failure, connectivity or parsing, is logged under "HOME" and shown as the
                // no-internet state.
                BELRAVEL.DebugMessage("HOME", ex.Message);
                ChangeInternetStatus(false);
            }
            finally
            {
                // Runs on every path, so the overlay never stays up after the check.
                lc.IsLoading = false;
            }
        }

        /// <summary>
        /// On success the page binding context becomes winning_numbers for the XAML bindings, and
        /// the four jackpot labels are set directly. On failure only the visibility changes, so
        /// labels keep any earlier text.
        /// </summary>
        void ChangeInternetStatus(bool _status)
        {
            if (_status)
            {
                this.BindingContext = GS.AllGames.winning_numbers;
                stackLoto.IsVisible = true;
                stackNoInternet.IsVisible = false;
                lblAcumLoto.Text = GS.AllGames.winning_numbers.Loto.Acumulado;
                lblAcumLotomas.Text = GS.AllGames.winning_numbers.Loto.AcumuladoMas;
                lblAcumTotal.Text = GS.AllGames.winning_numbers.Loto.TotalAcumulado;
                lblAcumSuper.Text = GS.AllGames.winning_numbers.Loto.AcumuladoSuper;
                // Each success replays the animation, because AnimAll first jumps the panels back
                // to y=100.
                AnimAll();
            }
            else
            {
                stackLoto.IsVisible = false;
                stackNoInternet.IsVisible = true;
            }
        }

        /// <summary>
        /// With true it grows stackAcum to double size over 500 ms, then calls itself with false to
        /// shrink back to 1 over 200 ms.
        /// </summary>
        async void AnimLoto(bool _inout)
        {
            if (_inout)
            {
                await stackAcum.ScaleTo(2, 500);
                this.AnimLoto(false);
            }
            else
            {
                await stackAcum.ScaleTo(1, 200);
            }
        }

        void GenerateBalls()
        {
            ResultBall _ball1 = new ResultBall("99", "");
            ResultBall _ball2 = new ResultBall("50", "");
            ResultBall _ball3 = new ResultBall("15", "lotomas");
            ResultBall _ball4 = new ResultBall("08", "superlotomas");
        }

        async void Button_OnClicked(object sender, EventArgs e)
        {
            try
            {
                lc.IsLoading = true;
                // The overlay stays up for the whole request; exceptions are only logged.
                await Task.Run(() => new ElvivioRestService().GetLastGamesResults());
            }
            catch (Exception ex)
            {
                BELRAVEL.DebugMessage("home", ex.Message);
            }
            finally
            {
                lc.IsLoading = false;
            }

        }
        async void Button_Historical(object sender, EventArgs e)
        {
            try
            {
                lc.IsLoading = true;
                await Task.Run(() => new ElvivioRestService().GetHistorical());
            }
            catch (Exception ex)
            {
                BELRAVEL.DebugMessage("home", ex.Message);
            }
            finally
            {
                lc.IsLoading = false;
            }

        }

        /// <summary>
        /// Retry goes through the full flow, including the loading text and panel switching.
        /// </summary>
        void Button_CheckInternet(object sender, EventArgs e)
        {
            CheckInternet();
        }

        async void Button_LastResults(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LastResultPage());
        }
        async void Button_History(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new HistoryPage());
        }
        async void Button_PlayNow(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new OnlineGamePage());
        }

    }
}
