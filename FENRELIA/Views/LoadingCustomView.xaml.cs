/*
 * Code-behind whose constructor only loads the compiled XAML markup; the view adds no logic.
 */
using Xamarin.Forms.Xaml;

namespace FENRELIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingCustomView
    {
        public LoadingCustomView()
        {
            
            InitializeComponent();
        }
    }
}
