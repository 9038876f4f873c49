/*
 * Shows a list of game explanations and opens the tapped one in a detail page. The constructor
 * builds a fixed list of nine HowToGameModel entries, each holding an image file name, an index id
 * and a Spanish description, and binds it to listView. Tapping a row casts the selected item back
 * to HowToGameModel and pushes a modal HowToLotoxaml page built from it. It then clears the
 * selection so the same row can be tapped again. The dataHowTo field is shared by MakeData and the
 * constructor, so the list must be built before it is bound.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography.X509Certificates;
using SydeTra.Views.Modals.HowToPlay;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SydeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HowToPlay : ContentPage
    {
        /// <summary>
        /// Holds one game entry. Instances are created only in MakeData and passed whole to the
        /// detail page when their row is selected.
        /// </summary>
        public class HowToGameModel
        {
            private string _miniDesc;

            public string ImageName { get; set; }

            public string Info { get; set; }

            /// <summary>
            /// MakeData sets this from 0 to 8 in list order, so it matches each entry's position in
            /// dataHowTo.
            /// </summary>
            public int id { get; set; }

            public string MiniDesc

            {
                // Takes the first 100 characters of Info as a preview. Info must be non-null and
                // at least 100 characters long, or Substring throws: ArgumentOutOfRangeException
                // for shorter text and NullReferenceException for null. Every text set in MakeData
                // is longer than 100 characters.
                get { return Info.Substring(0,100); }
            }
        }
        
        /// <summary>
        /// Starts empty and is replaced by MakeData. The list view keeps a reference to whichever
        /// list was assigned to ItemsSource, so reassigning this field later would not change what
        /// is shown.
        /// </summary>
        private List<HowToGameModel> dataHowTo = new List<HowToGameModel>();

        public HowToPlay()
        {
            InitializeComponent();
           
            // MakeData must run before the ItemsSource assignment. It replaces dataHowTo with a
            // new list, so binding first would leave listView showing the empty initial list.
            MakeData();

            listView.ItemsSource = dataHowTo;
        }

        private void MakeData()
        {
            // Builds a new list instead of adding to the existing one. The texts use \r\n pairs
            // for line breaks, and doubled pairs for blank lines between paragraphs.
            dataHowTo = new List<HowToGameModel>
            {
                new HowToGameModel()
                {
                    ImageName = "lotocomojugar.png", id = 0,
                    Info =
                        "Consiste en acertar seis (6) números de treinta y ocho (38) bolos que componen el sorteo para ganarse el acumulado del día. \r\n\r\nTambién se paga un dividendo de la proporción de las ventas del sorteo correspondiente a ese día a los ganadores con cinco, cuatro y tres aciertos. \r\n\r\nEl total de combinaciones posibles es 2, 760,681. Puedes jugarlo todos los días y realizar jugadas hasta por cinco sorteos adelantados de manera consecutiva. \r\n\r\nTienes dos opciones de jugarlo: Manual (números seleccionado por el jugador o Automática (dejándole la selección de los números a la maquina). \r\n\r\nEl sorteo es celebrado los miércoles y sábado de cada semana a las 08:55: PM. \r\nEl costo por jugada es de treinta pesos, RD$ 30.00 y puedes realizar la cantidad de jugadas que quieras."
                },
                new HowToGameModel()
                {
                    ImageName = "lotomascomojugar.png", id = 1,
                    Info =
                        "Es un juego que consiste en incrementar de forma extraordinaria el acumulado del loto y sus dividendos con 5, 4 y 3 números. O sea es un séptimo bolo que debes acertar del 1 al 10. El precio del lotomas es de RD$20.00 y su acumulado mínimo es de 50 MILLONES DE PESOS."
                },
                new HowToGameModel()
                {
                    ImageName = "superlotomascomojugar.png", id = 2,
                    Info =
                        "SÚPERMÁS.\r\nA la jugada tradicional de LOTO-LOTOMÁS, le puedes agregar 200 MILLONES FIJOS y otras 19 formas de ganar. \r\nPara ello debes seleccionar un numero de los 15 que conforman el sorteo de SÚPERMÁS.\r\n\r\nEl precio adicional por esta selección es de cincuenta pesos RD$50.00, EJEMPLO; Si una jugada de LOTO-LOTOMÁS cuesta RD$50.00 (RD$30.00 del LOTO + RD$20 del LOTOMÁS) la selección del SÚPER para esta jugada cuesta RD$50.00 en total RD$100.00\r\n\r\nVENTAJAS; El acumulado mínimo del bloque SÚPERMÁS es de 265 MILLONES DE PESOS, o sea RD$15 MM del LOTO + RD$50 MM del MAS + RD$200 MM Fijo del SÚPER."
                },
                new HowToGameModel()
                {
                    ImageName = "lotopoolcomojugar.png", id = 3,
                    Info =
                        "Es un juego que consiste en acertar 5 números de los 31 números que componen el sorteo. El precio por jugada es de RD$20.00 y puedes ganar UN MILLON DE PESOS por acertar los 5 números, 5 Mil pesos por acertar 4 números y 50 pesos por acertar con 3 números. \r\n\r\nEl horario de los sorteo es dentro de los 5 minutos millonarios, o sea 08:55 PM de lunes a sábado y 05:55 PM los domingo"
                },
                new HowToGameModel()
                {
                    ImageName = "kinocomojugar.png", id = 4,
                    Info =
                        "Consiste en 80 bolos girando libremente en una tómbola de los cuales se extraerán 20. Las personas deben marcar 10 números por jugada. Cada papel de selección o “betting slip” tiene capacidad para tres jugadas por sorteo. Puedes ganar con 10, 9, 8, 7, 6,5 y hasta con 0 aciertas. El sorteo se celebra todos los días a las 08:55. El precio de cada jugada es de RD$25.00."
                },
                new HowToGameModel()
                {
                    ImageName = "pega3comojugar.png", id = 5,
                    Info =
                        "PEGA3MAS, juégalo todos los días.\r\n\r\nEl juego está compuesto por 51 bolos (0 al 50), de los cuales ganas acertando con 3, 2 y 1 número.\r\nEl precio mínimo por jugada es de RD$10.00, \r\nCon 3 números ganas RD$30,000.00 por cada RD$10.00 apostado.\r\nCon 2 números ganas RD$600.00 por cada RD$10.00 apostado. \r\nCon 1 te devuelve el monto apostado por cada RD$10.00 apostado.\r\nMás informaciones 555-555-0100, ELVIVIO."
                },
                new HowToGameModel()
                {
                    ImageName = "palecomojugar.png", id = 6,
                    Info =
                        "El tradicional sorteo de quiniela y pale electrónico es válido para los juegos de quinielas, pale, súper pale y quinielon.\r\n\r\nLas quinielas consiste en acertar un numero ya sea en 1ra, 2da o 3ra de 100 que componen el sorteo. El dividendo o ganancia obtenida en cada acierto es el siguiente: en 1ra-RD$60.00 por cada un peso apostado, 2da-RD$8.00 por cada peso apostado y en 3ra-RD$4.00 por cada un peso apostado. El monto mínimo para jugar es de RD$5.00.\r\n\r\nLos pale consiste en acertar dos números ya sea en el orden 1ro-2do, 1ro-3ro y 2do-3ro, en los dos primeros ordenes las ganancias por peso apostado es de RD$1,000.00 y el orden 2do-3ro es de RD$100.00"
                },
                new HowToGameModel()
                {
                    ImageName = "tripletacomojugar.png", id = 7,
                    Info =
                        "Es un juego que consiste en acertar los tres números del sorteo de quiniela y pale de elvivio. También puedes jugar la tripleta de los sorteos de la lotería nacional, ganamas y loto real atreves de los puntos de ventas de elvivio.\r\n\r\nSi aciertas lo tres números ganas RD$20,000.00 por cada RD$1.00 apostado y si solo aciertas dos números ganas RD$100.00 por cada RD$1.00 apostado."
                },
                new HowToGameModel()
                {
                    ImageName = "superpalecomojugar.png", id = 8,
                    Info =
                        "Súper Palé Es un novedoso juego que consiste en acertar el 1er premio del Sorteo de Quiniela y Palé Electrónico y el 1er premio del Sorteo de la Lotería Nacional. La apuesta mínima es de RD$1. El dividendo obtenido es de RD$3,000por peso apostado."
                }
            };
        }

        /// <summary>
        /// Handles row selection. After the modal is pushed, it resets the selection to null so the
        /// same row raises the event again on the next tap.
        /// </summary>
        async void ListView_OnItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end of this method raises the event again with a null
            // item. This return stops that second call from casting null and opening another page.
            if (e.SelectedItem == null) return;
            // The cast holds because ItemsSource is dataHowTo, which contains only HowToGameModel
            // objects.
            var item = (HowToGameModel) e.SelectedItem;

            // Wrapping the detail page in a NavigationPage gives the modal its own navigation
            // stack and bar, and true animates the push. Awaiting the push lets the page open
            // before the selection is cleared.
            await Navigation.PushModalAsync(
                new NavigationPage(
                    new HowToLotoxaml(item)),true );
            ((ListView) sender).SelectedItem = null;
        }
    }
}
