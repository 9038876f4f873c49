/*
 * Declares HistoryPage's named view fields and the helper types that the layout and the
 * code-behind share. __InitComponentRuntime fills these fields by loading the page's XAML with
 * LoadFromXaml and then finding each element by name. InitializeComponent in the layout part
 * builds the same controls in code and assigns the fields directly. HistoryItemTemplate holds the
 * objects handed over when the results list's template is set up. GameType pairs a game name and
 * session with the frame that acts as its button. Every field declared here stays null until one
 * of those two routines runs.
 */
using static SydeTra.Models.HistoricalModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SydeTra.Views
{
    public partial class HistoryPage : ContentPage
    {
        private StackLayout stackContent, stackNoInternet;
        private Entry entryFrom, entryTo;
        private DatePicker dateFrom, dateTo;
        /// <summary>
        /// Each game button's frame. ActivateGame switches its Style between CircleImage and
        /// CircleImageSelected.
        /// </summary>
        private Frame stackAll, stackLoto, stackKino, stackLotoPool, stackPega3, stackQuiniela, stackLotoReal, stackNacionalGanamas, stackNacionalNoche;
        private ListView listView;
        /// <summary>
        /// Loading overlay whose IsVisible is bound to IsLoading on the page's LoadingFramework.
        /// </summary>
        private FENRELIA.Views.LoadingCustomView viewLoading;

        private sealed partial class HistoryItemTemplate
        {
            /// <summary>
            /// InitializeComponent sets this to the template, list, frame, content layout, main
            /// layout, scroll, root grid and page, in that order from innermost to outermost.
            /// </summary>
            internal object[] parentValues;
            internal HistoryPage root;
        }

        /// <summary>
        /// One entry per game button. Game and Session together identify an entry, because NACIONAL
        /// appears twice, with NOCHE and TARDE. Button is typed object, and ActivateGame casts it
        /// to Frame.
        /// </summary>
        public class GameType
        {
            public string Game { get; set; }
            public string Detail { get; set; }
            public string Session { get; set; }
            public object Button { get; set; }
        }
        private void __InitComponentRuntime()
        {
            // The fields can only be looked up after LoadFromXaml has built the element tree.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(HistoryPage));
            this.stackContent = NameScopeExtensions.FindByName<StackLayout>(this, "stackContent");
            this.entryFrom = NameScopeExtensions.FindByName<Entry>(this, "entryFrom");
            this.entryTo = NameScopeExtensions.FindByName<Entry>(this, "entryTo");
            this.dateFrom = NameScopeExtensions.FindByName<DatePicker>(this, "dateFrom");
            this.dateTo = NameScopeExtensions.FindByName<DatePicker>(this, "dateTo");
            this.stackAll = NameScopeExtensions.FindByName<Frame>(this, "stackAll");
            this.stackLoto = NameScopeExtensions.FindByName<Frame>(this, "stackLoto");
            this.stackKino = NameScopeExtensions.FindByName<Frame>(this, "stackKino");
            this.stackLotoPool = NameScopeExtensions.FindByName<Frame>(this, "stackLotoPool");
            this.stackPega3 = NameScopeExtensions.FindByName<Frame>(this, "stackPega3");
            this.stackQuiniela = NameScopeExtensions.FindByName<Frame>(this, "stackQuiniela");
            this.stackLotoReal = NameScopeExtensions.FindByName<Frame>(this, "stackLotoReal");
            this.stackNacionalGanamas = NameScopeExtensions.FindByName<Frame>(this, "stackNacionalGanamas");
            this.stackNacionalNoche = NameScopeExtensions.FindByName<Frame>(this, "stackNacionalNoche");
            this.listView = NameScopeExtensions.FindByName<ListView>(this, "listView");
            this.stackNoInternet = NameScopeExtensions.FindByName<StackLayout>(this, "stackNoInternet");
            this.viewLoading = NameScopeExtensions.FindByName<FENRELIA.Views.LoadingCustomView>(this, "viewLoading");
        }
    }
}
