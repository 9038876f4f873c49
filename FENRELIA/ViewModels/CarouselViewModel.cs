/*
 * Exposes carousel items for binding and a command that publishes the tapped item through
 * MessagingCenter.
 */
using FENRELIA.Models;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace FENRELIA.ViewModels
{
    public class CarouselViewModel
    {
        public ObservableCollection<CarouselItems> AllCarouselItems { get; set; }

        /// <summary>
        /// A new Command is built on every read. The parameter must be a CarouselItems, or the cast
        /// throws.
        /// </summary>
        public ICommand GetProduct => new Command((o) =>
        {
            var carouseldata = (CarouselItems)o;
            MessagingCenter.Send(this, "Open", carouseldata);
        });
    }
}
