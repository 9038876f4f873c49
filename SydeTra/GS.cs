/*
 * Static fields hold app-wide state that any code may read or replace: game, historical and winner
 * data plus flags.
 */
using SydeTra.Models;

namespace SydeTra
{
    public static class GS
    {
        public static bool DeveloperMode = true;
        /// <summary>
        /// Nested objects built up front keep winning_numbers.Loto non-null before loading.
        /// </summary>
        public static ElvivioGamesModel.RootObject AllGames = new ElvivioGamesModel.RootObject { winning_numbers = new ElvivioGamesModel.WinningNumbers { Loto = new ElvivioGamesModel.Loto() } };
        public static HistoricalModel.RootObject Historical = new HistoricalModel.RootObject();
        public static WinnerModel.RootObject Winners = new WinnerModel.RootObject();
        public static string ActualOS = string.Empty;
        public static bool CameFromOtherView = false;
    }
}
