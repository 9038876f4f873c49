/*
 * Fades an image in while it snaps down, bounces up, then settles at its place.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SydeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RayaditosPage : ContentPage
    {
        public RayaditosPage()
        {
            InitializeComponent();

            imgRayaditos.Opacity = 0;

            Animate();
        }

        async void Animate()
        {
            // Not awaited, so the two-second fade overlaps the moves below.
            imgRayaditos.FadeTo(1.0f, 2000);

            // Zero duration makes this jump instant.
            await imgRayaditos.TranslateTo(0, 100, 0, null);
            await imgRayaditos.TranslateTo(0, -40, 500);
            await imgRayaditos.TranslateTo(0, 0, 200);
        }
    }
}
