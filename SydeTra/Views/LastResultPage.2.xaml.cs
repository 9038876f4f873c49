using Xamarin.Forms;

namespace SydeTra.Views
{
    public partial class LastResultPage : ContentPage
    {
    }
}
