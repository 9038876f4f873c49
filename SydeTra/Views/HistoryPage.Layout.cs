/*
 * Builds HistoryPage's controls in code and wires their events and bindings.
 */
using System;
using FENRELIA.Views;
using Xamarin.Forms;

namespace SydeTra.Views
{
    public partial class HistoryPage : ContentPage
    {
        private void InitializeComponent()
        {
            var recursos = Application.Current.Resources;
            var letraPequena = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            void AgregarToque(View vista, EventHandler alTocar)
            {
                var toque = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                toque.Tapped += alTocar;
                vista.GestureRecognizers.Add(toque);
            }

            Frame AgregarBoton(StackLayout fila, string imagen, EventHandler alTocar)
            {
                var contenedor = new StackLayout { Style = (Style)recursos["stackRound"] };
                var boton = new Frame { Style = (Style)recursos["CircleImage"] };
                AgregarToque(boton, alTocar);
                boton.Content = new Image
                {
                    Source = imagen,
                    Style = (Style)recursos["ImageInButton"]
                };
                contenedor.Children.Add(boton);
                fila.Children.Add(contenedor);
                return boton;
            }

            BackgroundColor = (Color)recursos["Primary"];

            var gridRaiz = new Grid();
            var scroll = new ScrollView { Padding = new Thickness(0) };
            var stackPrincipal = new StackLayout();
            stackContent = new StackLayout { Padding = new Thickness(10) };

            // Rango de fechas
            var gridFechas = new Grid { RowSpacing = 0 };
            gridFechas.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridFechas.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            gridFechas.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            gridFechas.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var etiquetaDesde = new Label
            {
                Text = "Fecha Desde",
                TextColor = Color.Black,
                FontSize = letraPequena
            };
            AgregarToque(etiquetaDesde, TapFrom);
            gridFechas.Children.Add(etiquetaDesde, 0, 0);

            entryFrom = new Entry { TextColor = (Color)recursos["Secondary"] };
            entryFrom.Focused += DateFrom_OnFocused;
            entryFrom.TextChanged += EntryFrom_OnTextChanged;
            AgregarToque(entryFrom, TapFrom);
            gridFechas.Children.Add(entryFrom, 0, 1);

            var etiquetaHasta = new Label
            {
                Text = "Fecha Hasta",
                TextColor = Color.Black,
                FontSize = letraPequena
            };
            AgregarToque(etiquetaHasta, TapTo);
            gridFechas.Children.Add(etiquetaHasta, 1, 0);

            entryTo = new Entry
            {
                Placeholder = "",
                TextColor = (Color)recursos["Secondary"]
            };
            entryTo.Focused += DateToFocused;
            entryTo.TextChanged += EntryTo_OnTextChanged;
            AgregarToque(entryTo, TapTo);
            gridFechas.Children.Add(entryTo, 1, 1);

            dateFrom = new DatePicker { IsVisible = false };
            dateFrom.DateSelected += DateFrom_OnDateSelected;
            gridFechas.Children.Add(dateFrom, 0, 1);

            dateTo = new DatePicker { IsVisible = false };
            dateTo.DateSelected += DateTo_OnDateSelected;
            gridFechas.Children.Add(dateTo, 1, 1);

            stackContent.Children.Add(new Frame { Content = gridFechas });

            // Botones de juegos
            var stackJuegos = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            var filaUno = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            stackAll = AgregarBoton(filaUno, "allbutton.png", TapAll);
            stackLoto = AgregarBoton(filaUno, "loto.png", TapLoto);
            stackKino = AgregarBoton(filaUno, "kinotv.png", TapKino);
            stackJuegos.Children.Add(filaUno);

            var filaDos = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 5, 0, 0)
            };
            stackLotoPool = AgregarBoton(filaDos, "lotopool.png", TapLotoPool);
            stackPega3 = AgregarBoton(filaDos, "pega3.png", TapPega3);
            stackQuiniela = AgregarBoton(filaDos, "quinielapale.png", TapQuiniela);
            stackJuegos.Children.Add(filaDos);

            var filaTres = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 5, 0, 0)
            };
            stackLotoReal = AgregarBoton(filaTres, "lotoreal.png", TapLotoReal);
            stackNacionalGanamas = AgregarBoton(filaTres, "loteriaganamas.png", TapNacionalGanamas);
            stackNacionalNoche = AgregarBoton(filaTres, "loterianacional.png", TapNacionalNoche);
            stackJuegos.Children.Add(filaTres);

            stackContent.Children.Add(new Frame { Content = stackJuegos });

            // Lista de resultados
            listView = new ListView(ListViewCachingStrategy.RetainElement)
            {
                HasUnevenRows = true,
                SeparatorColor = (Color)recursos["Secondary"],
                HeightRequest = 260
            };
            listView.ItemSelected += ListView_OnItemSelected;
            var marcoLista = new Frame();

            var plantilla = new DataTemplate();
            var cargador = new HistoryItemTemplate
            {
                parentValues = new object[] { plantilla, listView, marcoLista, stackContent, stackPrincipal, scroll, gridRaiz, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)plantilla).LoadTemplate = cargador.LoadDataTemplate;
            listView.ItemTemplate = plantilla;

            marcoLista.Content = listView;
            stackContent.Children.Add(marcoLista);
            stackPrincipal.Children.Add(stackContent);

            // Aviso sin internet
            stackNoInternet = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10),
                IsVisible = false
            };
            stackNoInternet.Children.Add(new Image
            {
                Source = "nointernet.png",
                HorizontalOptions = LayoutOptions.Center
            });
            stackNoInternet.Children.Add(new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "IMPORTANTE: Esta aplicación requiere acceso a internet, por favor revise su conexión y vuelva a intentar.",
                TextColor = (Color)recursos["Accent"]
            });
            var botonReintentar = new Button
            {
                TextColor = Color.White,
                Text = "REINTENTAR",
                BackgroundColor = (Color)recursos["Accent"],
                Margin = new Thickness(0, 10, 0, 0)
            };
            botonReintentar.Clicked += Button_CheckInternet;
            stackNoInternet.Children.Add(botonReintentar);
            stackPrincipal.Children.Add(stackNoInternet);

            stackPrincipal.Children.Add(new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 60,
                VerticalOptions = LayoutOptions.End
            });

            scroll.Content = stackPrincipal;
            gridRaiz.Children.Add(scroll);

            viewLoading = new LoadingCustomView();
            viewLoading.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            gridRaiz.Children.Add(viewLoading);

            Content = gridRaiz;
        }
    }
}
