/*
 * Builds each history row of the results list in code. The cell is a ViewCell holding the game
 * name, a line with date and session, the draw number and the winning numbers, each bound by
 * property name to the row's item. Styles and colours come from the application's resource
 * dictionary when present. A missing LabelBold leaves Style null, and a missing or non-Color
 * Accent or Secondary leaves the label's colour alone, so the cell still builds without those
 * resources. InitializeComponent installs LoadDataTemplate as the template's loader, so it runs
 * for every cell the ListView creates.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ImageCircle.Forms.Plugin.Abstractions;
using SydeTra.Models;

namespace SydeTra.Views
{
    public partial class HistoryPage : ContentPage
    {
        private sealed partial class HistoryItemTemplate
        {
            /// <summary>
            /// Returns object to match the template loader's Func&lt;object&gt; shape. Each call
            /// makes an independent cell tree.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();
                var outerLayout = new StackLayout { Padding = new Thickness(0d) };
                var contentLayout = new StackLayout { Spacing = 0d };

                var gameLabel = new Label();
                // The bindings use the lower-case names game, fdate, session, lot_number and
                // winning_numbers. A name missing on the item leaves that label empty without an
                // error.
                gameLabel.SetBinding(Label.TextProperty, new Binding("game"));
                // The as cast yields null rather than throwing when the resource is absent or is
                // not a Style.
                gameLabel.Style = FindResource("LabelBold") as Style;
                ApplyColor(gameLabel, "Accent");
                gameLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                contentLayout.Children.Add(gameLabel);

                var dateRow = new StackLayout { Orientation = StackOrientation.Horizontal };

                var dateLabel = new Label();
                // The label shows FECHA:, the value and a trailing comma. The session label then
                // continues the same line with TANDA:.
                dateLabel.SetBinding(Label.TextProperty, new Binding("fdate", stringFormat: "FECHA: {0},"));
                dateLabel.Style = FindResource("LabelBold") as Style;
                ApplyColor(dateLabel, "Secondary");
                dateLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                dateRow.Children.Add(dateLabel);

                var sessionLabel = new Label();
                sessionLabel.SetBinding(Label.TextProperty, new Binding("session", stringFormat: "TANDA: {0}"));
                sessionLabel.TextColor = Color.Black;
                sessionLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                dateRow.Children.Add(sessionLabel);

                contentLayout.Children.Add(dateRow);

                var lotLabel = new Label();
                lotLabel.SetBinding(Label.TextProperty, new Binding("lot_number", stringFormat: "SORTEO #: {0}"));
                lotLabel.TextColor = Color.Black;
                lotLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                contentLayout.Children.Add(lotLabel);

                var numbersLabel = new Label();
                numbersLabel.SetBinding(Label.TextProperty, new Binding("winning_numbers"));
                ApplyColor(numbersLabel, "Accent");
                numbersLabel.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
                numbersLabel.Style = FindResource("LabelBold") as Style;
                numbersLabel.LineBreakMode = LineBreakMode.WordWrap;
                numbersLabel.HeightRequest = 45d;
                contentLayout.Children.Add(numbersLabel);

                outerLayout.Children.Add(contentLayout);
                cell.View = outerLayout;
                return cell;
            }

            /// <summary>
            /// Assigns TextColor only when the resource is a Color, so a missing key keeps the
            /// label's default colour.
            /// </summary>
            private static void ApplyColor(Label label, string key)
            {
                var value = FindResource(key);
                if (value is Color)
                    label.TextColor = (Color)value;
            }

            /// <summary>
            /// The null-conditional calls skip the lookup when there is no current Application or
            /// no Resources, leaving value null. TryGetValue also leaves it null for a missing key.
            /// </summary>
            private static object FindResource(string key)
            {
                object value = null;
                Application.Current?.Resources?.TryGetValue(key, out value);
                return value;
            }
        }
    }
}
