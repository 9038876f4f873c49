/*
 * Draws a centred horizontal row of images that mirrors a carousel's position: one image per item
 * in ItemsSource, with SelectedIndicator at index Position and UnselectedIndicator everywhere
 * else. All six bindable properties come from one factory that attaches the same change callback.
 * Any property change therefore clears the row and rebuilds every image from the current values.
 * The callback is tied to the properties, not to the collection's contents, so adding items to the
 * same ItemsSource object does not redraw the row until one of the properties is set again.
 */
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace FENRELIA.Controllers
{
    /// <summary>
    /// The carousel's page dots: one image per item, the one at Position showing SelectedIndicator.
    /// </summary>
    public class CarouselIndicators : StackLayout
    {
        /// <summary>
        /// With the defaults (no items, position 0, no image sources, zero sizes), a new instance
        /// shows no indicators.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IEnumerable), null);
        public static readonly BindableProperty PositionProperty = Create(nameof(Position), typeof(int), 0);
        public static readonly BindableProperty SelectedIndicatorProperty = Create(nameof(SelectedIndicator), typeof(string), null);
        public static readonly BindableProperty UnselectedIndicatorProperty = Create(nameof(UnselectedIndicator), typeof(string), null);
        public static readonly BindableProperty IndicatorWidthProperty = Create(nameof(IndicatorWidth), typeof(double), 0d);
        public static readonly BindableProperty IndicatorHeightProperty = Create(nameof(IndicatorHeight), typeof(double), 0d);

        /// <summary>
        /// Direction and centring are fixed here. The bindable properties control only the count,
        /// the images and the size.
        /// </summary>
        public CarouselIndicators()
        {
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.Center;
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public int Position
        {
            get { return (int)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public string SelectedIndicator
        {
            get { return (string)GetValue(SelectedIndicatorProperty); }
            set { SetValue(SelectedIndicatorProperty, value); }
        }

        public string UnselectedIndicator
        {
            get { return (string)GetValue(UnselectedIndicatorProperty); }
            set { SetValue(UnselectedIndicatorProperty, value); }
        }

        public double IndicatorWidth
        {
            get { return (double)GetValue(IndicatorWidthProperty); }
            set { SetValue(IndicatorWidthProperty, value); }
        }

        public double IndicatorHeight
        {
            get { return (double)GetValue(IndicatorHeightProperty); }
            set { SetValue(IndicatorHeightProperty, value); }
        }

        /// <summary>
        /// Registers each property on CarouselIndicators with a callback that calls Refresh
        /// whenever the property's value changes.
        /// </summary>
        static BindableProperty Create(string name, System.Type type, object defaultValue)
        {
            return BindableProperty.Create(name, type, typeof(CarouselIndicators), defaultValue,
                propertyChanged: (bindable, oldValue, newValue) => ((CarouselIndicators)bindable).Refresh());
        }

        /// <summary>
        /// Trace: with three items and Position 2 the row is unselected, unselected, selected. A
        /// Position outside 0 to count-1 leaves every image unselected.
        /// </summary>
        void Refresh()
        {
            Children.Clear();
            // A null ItemsSource counts as zero items. Cast<object>().Count() walks the whole
            // sequence on every refresh.
            var count = ItemsSource?.Cast<object>().Count() ?? 0;
            for (int i = 0; i < count; i++)
            {
                var indicator = i == Position ? SelectedIndicator : UnselectedIndicator;
                Children.Add(new Image { Source = indicator, WidthRequest = IndicatorWidth, HeightRequest = IndicatorHeight });
            }
        }
    }
}
