/*
 * Plays a short fade-in and fade-out notice whenever a LoadingControl sends "generateeffect". Once
 * the notice has faded, the view sends "unload".
 */
using FENRELIA.Controllers;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENRELIA.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScreenNotifyView : ContentView
    {
        public ScreenNotifyView()
        {
            InitializeComponent();

            // The null source filter accepts the message from any LoadingControl.
            MessagingCenter.Subscribe<LoadingControl>(this, "generateeffect", PopUpEffect, null);
        }

        private async void PopUpEffect(LoadingControl sender)
        {            
            // GenerateEffect is not awaited, so its 800 ms fade runs inside the 1700 ms wait that
            // follows.
            GenerateEffect();
            await Task.Delay(1700);
            UnloadEffect();
        }

        private async void GenerateEffect()
        {
            stackAnim.Opacity = 0;
            await stackAnim.FadeTo(1, 800);
        }

        private async void UnloadEffect()
        {
            await stackAnim.FadeTo(0, 200);
            // Adds a further 200 ms after the fade before "unload" goes out.
            await Task.Delay(200);
            MessagingCenter.Send(this, "unload");            
        }
    }
}
