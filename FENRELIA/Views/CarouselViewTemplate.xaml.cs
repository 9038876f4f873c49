/*
 * Keeps the page dots in step with a carousel: each reported position change is copied to the
 * indicator, and any exception is swallowed after being passed to a debug helper.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENRELIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarouselViewTemplate : ContentView
    {
        public CarouselViewTemplate()
        {
           
            InitializeComponent();
        }
        
        void CarouselView_OnPositionSelected(object sender, PositionChangedEventArgs e)
        {

            try
            {
                // Moves the page dots to the swiped picture.
                Indicators.Position = e.CurrentPosition;
            }
            catch (Exception w)
            {
                // Passes this view's runtime type name and the error message along, then returns
                // normally so the exception never leaves the event handler.
                BELRAVEL.DebugMessage(GetType().Name, w.Message);
            }

        }

    }
}
