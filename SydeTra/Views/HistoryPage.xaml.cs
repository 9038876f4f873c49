/*
 * Lets the user pick a game and a date range and lists the stored results for that choice.
 * Construction builds the controls, binds the overlay to lc, fills the game list, selects a game
 * and then writes the starting dates. Writing entryTo's text triggers CheckResults, which fetches
 * data only when GS.Historical.historical is null and the device is connected, and then runs
 * ExecuteQuery. After that, date changes and game taps call ExecuteQuery directly. It parses both
 * entries, queries LocalService on a worker thread and refills the list. SelectedGame,
 * SessionSelected and FirstCheck are the state these handlers share.
 */
using System;
using System.Collections.Generic;
using SydeTra.Models;
using static SydeTra.Models.HistoricalModel;
using SydeTra.Services;
using FENRELIA;
using FENRELIA.Controllers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SydeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryPage : ContentPage
    {
        /// <summary>
        /// The result list last given to the ListView; every query replaces it.
        /// </summary>
        private List<Historical> dataHistorical;
        /// <summary>
        /// Only ActivateGame sets this. ExecuteQuery reads its Game.
        /// </summary>
        private GameType SelectedGame;
        /// <summary>
        /// One loading state shared by every step on this page. viewLoading's visibility follows
        /// its IsLoading.
        /// </summary>
        private BELRAVEL.LoadingFramework lc = new BELRAVEL.LoadingFramework();
        private string SessionSelected = string.Empty;
        private List<GameType> list;
        /// <summary>
        /// Stays true until entryTo's text first changes. Until then, changes to entryFrom do not
        /// query, so filling both entries at startup gives one load, not two.
        /// </summary>
        private bool FirstCheck = true;

        /// <summary>
        /// A value of 66 means no preselected game and today's dates. Any other value goes to
        /// ActivateGameNow, and both dates start at yesterday.
        /// </summary>
        public HistoryPage(int _activate = 66)
        {
            Initialize(_activate);
        }

        /// <summary>
        /// new HistoryPage() binds to this overload rather than to the optional-parameter one, and
        /// both end in Initialize(66).
        /// </summary>
        public HistoryPage()
        {
            Initialize(66);
        }

        private void Initialize(int _activate)
        {
            InitializeComponent();

            viewLoading.BindingContext = lc;
            lc.IsLoading = false;

            // Entries are matched by Game plus Session, so the two NACIONAL buttons stay distinct.
            // The order only affects the loop.
            list = new List<GameType> {
                new GameType {Game = "ALL", Detail = "TODOS", Button = stackAll, Session = ""},
                new GameType {Game = "LOTO POOL", Detail = "LOTO POOL", Button = stackLotoPool, Session = ""},
                new GameType {Game = "PEGA 3  MAS", Detail = "PEGA 3  MAS", Button = stackPega3, Session = ""},
                new GameType {Game = "NACIONAL", Detail = "NACIONAL", Session = "NOCHE", Button = stackNacionalNoche},
                new GameType {Game = "NACIONAL", Detail = "NACIONAL", Button = stackNacionalGanamas, Session = "TARDE"},
                new GameType {Game = "QUINIELA PALE", Detail = "QUINIELA PALE", Button = stackQuiniela, Session = ""},
                new GameType {Game = "LOTO", Detail = "LOTO", Button = stackLoto, Session = ""},
                new GameType {Game = "SUPER KINO TV", Detail = "SUPER KINO TV", Button = stackKino, Session = ""},
                new GameType {Game = "LOTERIA REAL", Detail = "LOTERIA REAL", Button = stackLotoReal, Session = ""},
            };

            // The dates are written after a game is chosen because entryTo's TextChanged starts
            // the first query, and that query reads SelectedGame.
            if (_activate != 66)
            {
                ActivateGameNow(_activate);
                // Trace: both entries get yesterday as dd/MM/yyyy. entryFrom's change does nothing
                // while FirstCheck is true, and entryTo's change then calls CheckResults.
                entryFrom.Text = DateTime.Today.AddDays(-1).Date.ToString("dd/MM/yyyy");
                entryTo.Text = DateTime.Today.AddDays(-1).Date.ToString("dd/MM/yyyy");
            }
            else
            {
                ActivateGame("ALL", "");
                entryFrom.Text = DateTime.Now.Date.ToString("dd/MM/yyyy");
                entryTo.Text = DateTime.Now.Date.ToString("dd/MM/yyyy");
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// 0 to 2 select LOTO, 3 LOTO POOL, 4 SUPER KINO TV, 5 PEGA 3  MAS, and 6 to 8 QUINIELA
        /// PALE. Any other code selects nothing, so every button stays plain and SelectedGame stays
        /// null.
        /// </summary>
        private void ActivateGameNow(int _game)
        {
            switch (_game)
            {
                case 0:
                case 1:
                case 2:
                    ActivateGame("LOTO", "");
                    break;
                case 3:
                    ActivateGame("LOTO POOL", "");
                    break;
                case 4:
                    ActivateGame("SUPER KINO TV", "");
                    break;
                case 5:
                    ActivateGame("PEGA 3  MAS", "");
                    break;
                case 6:
                case 7:
                case 8:
                    ActivateGame("QUINIELA PALE", "");
                    break;
            }
        }

        /// <summary>
        /// Every entry is visited. The one whose Game and Session both match exactly, including the
        /// double space in PEGA 3  MAS, gets the selected style, and all others get the plain one.
        /// With no match, SelectedGame and SessionSelected keep their earlier values.
        /// </summary>
        private void ActivateGame(string _game, string _session)
        {
            foreach (var _g in list)
            {
                var _button = (Frame)_g.Button;
                if (_g.Game == _game && _g.Session == _session)
                {
                    _button.Style = (Style)Application.Current.Resources["CircleImageSelected"];
                    SelectedGame = _g;
                    SessionSelected = _g.Session;
                }
                else
                {
                    _button.Style = (Style)Application.Current.Resources["CircleImage"];
                }
            }
        }

        /// <summary>
        /// When historical data is already present, the network is skipped and the query runs at
        /// once. Otherwise CheckInternet fetches the data first.
        /// </summary>
        private void CheckResults()
        {
            try
            {
                if (GS.Historical.historical != null)
                {
                    ChangeInternetStatus(true);
                }
                else
                {
                    CheckInternet();
                }
            }
            catch (Exception e)
            {
                BELRAVEL.DebugMessage("History", e.Message);
            }
        }

        /// <summary>
        /// async void, so callers go on at once and exceptions are handled only inside. finally
        /// always clears IsLoading.
        /// </summary>
        private async void CheckInternet()
        {
            lc.LoadingText = "Revisando su conexión a internet...";
            lc.IsLoading = true;
            try
            {
                var internet = await System.Threading.Tasks.Task.Run(() => BELRAVEL.IsConnectToInternet());
                if (internet)
                {
                    lc.IsLoading = false;
                    lc.LoadingText = "Cargando histórico...";
                    lc.IsLoading = true;
                    // The fetched result replaces GS.Historical, so later calls to CheckResults
                    // skip the fetch while its historical member is non-null.
                    GS.Historical = await System.Threading.Tasks.Task.Run(() => new ElvivioRestService().GetHistorical());
                    ChangeInternetStatus(true);
                }
                else
                {
                    ChangeInternetStatus(false);
                }
            }
            catch (Exception e)
            {
                BELRAVEL.DebugMessage("History", e.Message);
                // Any failure, including one in the fetch, shows the no-internet panel with its
                // retry button.
                ChangeInternetStatus(false);
            }
            finally
            {
                lc.IsLoading = false;
            }
        }

        /// <summary>
        /// true shows the content and runs a query. false shows the no-internet panel and runs
        /// nothing.
        /// </summary>
        private void ChangeInternetStatus(bool _status)
        {
            if (_status)
            {
                stackNoInternet.IsVisible = false;
                stackContent.IsVisible = true;
                ExecuteQuery();
            }
            else
            {
                stackNoInternet.IsVisible = true;
                stackContent.IsVisible = false;
            }
        }

        /// <summary>
        /// Retry always checks the connection again and fetches anew, even when data was loaded
        /// before.
        /// </summary>
        private async void Button_CheckInternet(object sender, EventArgs e)
        {
            CheckInternet();
        }

        /// <summary>
        /// Focusing a DatePicker opens its date dialog, so a date is entered through the picker
        /// instead of the keyboard.
        /// </summary>
        private void DateFrom_OnFocused(object sender, FocusEventArgs e)
        {
            dateFrom.Focus();
            entryFrom.IsEnabled = false;
            entryFrom.IsEnabled = true;
        }

        private void DateToFocused(object sender, FocusEventArgs e)
        {
            dateTo.Focus();
            entryTo.IsEnabled = false;
            entryTo.IsEnabled = true;
        }

        /// <summary>
        /// Writing the picked date into entryFrom raises TextChanged, which queries again once
        /// FirstCheck is cleared.
        /// </summary>
        private void DateFrom_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            entryFrom.Text = e.NewDate.ToString("dd/MM/yyy");
            entryFrom.IsEnabled = true;
        }

        private void DateTo_OnDateSelected(object sender, DateChangedEventArgs e)
        {
            entryTo.Text = e.NewDate.ToString("dd/MM/yyy");
            entryTo.IsEnabled = true;
        }

        private async void EntryFrom_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            BELRAVEL.DebugMessage("fecha desde", entryFrom.Text);
            if (!FirstCheck)
                ExecuteQuery();
        }

        /// <summary>
        /// This handler always calls CheckResults, which can fetch data when none is loaded, and
        /// only then clears FirstCheck.
        /// </summary>
        private void EntryTo_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            BELRAVEL.DebugMessage("fecha hasta", entryTo.Text);
            CheckResults();
            FirstCheck = false;
        }

        /// <summary>
        /// An unparsable date, or a null SelectedGame inside the worker lambda, throws once
        /// awaited. The catch below turns either into an alert.
        /// </summary>
        private async void ExecuteQuery()
        {
            lc.LoadingText = "Cargando Histórico de Resultados...";
            lc.IsLoading = true;
            try
            {
                // Equal dates pass, so a range of a single day is allowed.
                if (Convert.ToDateTime(entryFrom.Text, LocalService.DateCulture) > Convert.ToDateTime(entryTo.Text, LocalService.DateCulture))
                {
                    ShowErrorDate();
                }
                else
                {
                    dataHistorical = new List<Historical>();
                    dataHistorical = await System.Threading.Tasks.Task.Run(() =>
                        new LocalService().GetHistoryFrom(entryFrom.Text, entryTo.Text, SelectedGame.Game,
                            SessionSelected));
                    // An empty result still falls through to the refresh below, so the old rows
                    // are cleared.
                    if (dataHistorical == null || dataHistorical.Count == 0)
                    {
                        string datenow = DateTime.Now.Date.ToString("dd/MM/yyyy");
                        // The message about today applies only when both entries match today's
                        // date written as dd/MM/yyyy text.
                        if (entryFrom.Text == datenow && entryTo.Text == datenow)
                        {
                           await DisplayAlert("ELVIVIO", "No se han publicado resultados para el día de HOY, pruebe consultando otra fecha por favor.","OK");
                        }
                        else
                        {
                           await DisplayAlert("ELVIVIO", "No se encontraron resultados desde "+entryFrom.Text+" hasta "+entryTo.Text+" para esta selección.", "OK");
                        }
                    }

                    // Clears the source, waits 100 ms, assigns the new list at opacity 0, and
                    // fades it in to 1 over 1000 ms.
                    listView.BeginRefresh();
                    listView.ItemsSource = null;
                    await System.Threading.Tasks.Task.Delay(100);
                    listView.Opacity = 0;
                    listView.ItemsSource = dataHistorical;
                    listView.EndRefresh();
                    await listView.FadeTo(1, 1000);
                }
            }
            catch (Exception e)
            {
                BELRAVEL.DebugMessage("history", e.Message);
                // The alert waits for the user, so the overlay is hidden before it appears rather
                // than only in finally.
                lc.IsLoading = false;
                await DisplayAlert("HISTORICO", "No se pudo consultar el histórico, revise las fechas e intente de nuevo por favor.", "OK");
            }
            finally
            {
                lc.IsLoading = false;
            }
        }

        /// <summary>
        /// async void: ExecuteQuery does not wait for this alert, so its finally clears IsLoading
        /// first and this line clears it again after the user answers.
        /// </summary>
        private async void ShowErrorDate()
        {
            await DisplayAlert("HISTORICO",
                "La fecha de búsqueda inicial no puede ser posterior a la final.",
                "OK");
            lc.IsLoading = false;
        }

        /// <summary>
        /// Rows are not selectable; any selection is cleared at once.
        /// </summary>
        private void ListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Each game tap selects its entry and queries right away with the current dates.
        /// </summary>
        private void TapAll(object sender, EventArgs e)
        {
            ActivateGame("ALL", "");
            ExecuteQuery();
        }

        private void TapLotoPool(object sender, EventArgs e)
        {
            ActivateGame("LOTO POOL", "");
            ExecuteQuery();
        }

        /// <summary>
        /// The TARDE session picks the ganamas button's entry in the game list.
        /// </summary>
        private void TapNacionalGanamas(object sender, EventArgs e)
        {
            ActivateGame("NACIONAL", "TARDE");
            ExecuteQuery();
        }

        private void TapNacionalNoche(object sender, EventArgs e)
        {
            ActivateGame("NACIONAL", "NOCHE");
            ExecuteQuery();
        }

        private void TapQuiniela(object sender, EventArgs e)
        {
            ActivateGame("QUINIELA PALE", "");
            ExecuteQuery();
        }

        private void TapLoto(object sender, EventArgs e)
        {
            ActivateGame("LOTO", "");
            ExecuteQuery();
        }

        private void TapKino(object sender, EventArgs e)
        {
            ActivateGame("SUPER KINO TV", "");
            ExecuteQuery();
        }

        private void TapLotoReal(object sender, EventArgs e)
        {
            ActivateGame("LOTERIA REAL", "");
            ExecuteQuery();
        }

        private void TapPega3(object sender, EventArgs e)
        {
            ActivateGame("PEGA 3  MAS", "");
            ExecuteQuery();
        }

        /// <summary>
        /// Does the same as DateFrom_OnFocused, for taps on the label or on the entry.
        /// </summary>
        private void TapFrom(object sender, EventArgs e)
        {
            dateFrom.Focus();
            entryFrom.IsEnabled = false;
            entryFrom.IsEnabled = true;
        }

        private void TapTo(object sender, EventArgs e)
        {
            dateTo.Focus();
            entryTo.IsEnabled = false;
            entryTo.IsEnabled = true;
        }
    }
}
