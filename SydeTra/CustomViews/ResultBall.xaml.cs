/*
 * Shows one result value as a square ball whose size is set in code and whose colors depend on a
 * type string.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SydeTra.CustomViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultBall : ContentView
    {
        int BallSize = 40;
		public ResultBall (string _value, string _type = "")
		{
			// Must run first, since it creates stackContent, frameBall and lblValue from the XAML.
			InitializeComponent();

            stackContent.WidthRequest = BallSize;
            frameBall.HeightRequest = BallSize;
            frameBall.WidthRequest = BallSize;

			lblValue.Text = _value;

			// Types other than these three cases keep the colors set in the XAML.
			switch (_type) {
                case "lotomas":
                    lblValue.TextColor = Color.White;
                    frameBall.BackgroundColor = Color.FromHex("#E91306");
                    break;
                case "superlotomas":
                    lblValue.TextColor = Color.White;
                    frameBall.BackgroundColor = Color.FromHex("#00509F");
                    break;
                case "":
                    frameBall.BackgroundColor = Color.White;
                    lblValue.TextColor = Color.Black;
                    break;
			}
		}
    }
}
