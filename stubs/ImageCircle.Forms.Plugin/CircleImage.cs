// Stand-in for the ImageCircle.Forms.Plugin package (not served here): a plain Image, as the winners lists use it.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
    }
}
