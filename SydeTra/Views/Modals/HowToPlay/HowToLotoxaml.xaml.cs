/*
 * Shows a how-to-play page for one game model, which becomes the binding context, with the
 * navigation bar hidden; tapping the gesture target pops the modal page, and the button pushes
 * that game's history page.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static SydeTra.Views.HowToPlay;

namespace SydeTra.Views.Modals.HowToPlay
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HowToLotoxaml : ContentPage
    {
        private HowToGameModel GameNow;
        public HowToLotoxaml(HowToGameModel _game)
        {
            InitializeComponent();

            this.BindingContext = _game;

            NavigationPage.SetHasNavigationBar(this, false);
           
            MakeScreen();

            // Kept so the button handler can pass the game's id to the history page.
            GameNow = _game;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
       
        void MakeScreen()
        {
            
        }
        async void OnTapGestureRecognizerTapped(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }
        void Button_OnClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new HistoryPage(GameNow.id),true);
        }
    }
}
