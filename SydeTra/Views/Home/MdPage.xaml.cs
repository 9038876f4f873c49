/*
 * Builds the app's master-detail shell: the constructor records the running platform in
 * GS.ActualOS and hooks the menu, and each menu pick creates the chosen page type, then either
 * replaces the detail or pushes onto it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using ImageCircle.Forms.Plugin.Abstractions;

namespace SydeTra.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MdPage : MasterDetailPage
    {
        public MdPage()
        {
            InitializeComponent();
            MasterPage.ListView.ItemSelected += ListView_ItemSelected;

            // Only Android and iOS set GS.ActualOS; any other platform leaves it unchanged.
            if (Device.RuntimePlatform == "Android")
            {
                GS.ActualOS = "Android";
            }


            if (Device.RuntimePlatform == "iOS")
            {
                GS.ActualOS = "iOS";
            }
        }

        async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as MdPageMenuItem;
            if (item == null)
                return;              

            // TargetType needs a public parameterless constructor, or this throws.
            var page = (Page)Activator.CreateInstance(item.TargetType);
            page.Title = item.Title;

            // Id 0 starts a new NavigationPage with a fixed title instead of stacking.
            if (item.Id == 0)
            {
                page.Title = "ELVIVIO - Tu Única Loto";
                Detail = new NavigationPage(page);
            }
            else
                await Detail.Navigation.PushAsync(page);

            IsPresented = false;

            // Clearing fires ItemSelected again with null, which the early return absorbs, and
            // lets the same item be picked again.
            MasterPage.ListView.SelectedItem = null;
        }
    }
}
