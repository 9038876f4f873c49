/*
 * Builds the menu page of a master-detail layout: the constructor loads the XAML, binds a nested
 * view model that holds a fixed list of menu entries, and exposes the generated list control
 * through a public field. Each entry pairs a title with the page type to open.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.ObjectModel;
using SydeTra.Views;

namespace SydeTra.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MdPageMaster : ContentPage
    {
        /// <summary>
        /// Refers to the XAML-generated list, so it stays null until the constructor runs.
        /// </summary>
        public ListView ListView;

        public MdPageMaster()
        {
            InitializeComponent();

            BindingContext = new MdPageMasterViewModel();
            // Must come after InitializeComponent, which creates MenuItemsListView.
            ListView = MenuItemsListView;
        }
        

        class MdPageMasterViewModel : INotifyPropertyChanged
        {
            public ObservableCollection<MdPageMenuItem> MenuItems { get; set; }
            
            public MdPageMasterViewModel()
            {
                // Display order follows this array, not Id; Id 5 is listed second.
                MenuItems = new ObservableCollection<MdPageMenuItem>(new[]
               {
                    new MdPageMenuItem { Id = 0, Title = "Inicio",TargetType = typeof(MdPageDetail) },                    
                    new MdPageMenuItem { Id = 5, Title = "Últimos Resultados", TargetType = typeof(LastResultPage) },                    
                    new MdPageMenuItem { Id = 1, Title = "Histórico",TargetType = typeof(HistoryPage)},
                    new MdPageMenuItem { Id = 2, Title = "Ganadores",TargetType = typeof(WinnersTabbedPage)},
                    new MdPageMenuItem { Id = 3, Title = "¿Cómo Jugar?",TargetType = typeof(HowToPlay)},
                    new MdPageMenuItem { Id = 4, Title = "Rayaditos",TargetType = typeof(RayaditosPage)}
                });
            }
            
            #region INotifyPropertyChanged Implementation
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// CallerMemberName supplies the calling member's name; raising is skipped when nobody
            /// subscribes.
            /// </summary>
            void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                if (PropertyChanged == null)
                    return;

                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }
    }
}
