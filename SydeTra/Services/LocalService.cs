/*
 * Answers history and winner queries by filtering lists reached through GS, with no network calls.
 * GetHistoryFrom parses both date bounds and each record's fdate with DateCulture, compares whole
 * days and picks its filter by game name. Both methods catch any exception and return an empty
 * list.
 */
using SydeTra.Models;
using FENRELIA;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace SydeTra.Services
{
    public class LocalService
    {
        /// <summary>
        /// The dates are written dd/MM/yyyy, so they are read day-first, as the app's own culture
        /// reads them, whatever the phone's culture.
        /// </summary>
        public static readonly CultureInfo DateCulture = CultureInfo.GetCultureInfo("es-DO");

        /// <summary>
        /// Overwritten on every GetHistoryFrom call and read by its filter lambdas; all calls on
        /// one instance share them.
        /// </summary>
        DateTime dateFrom;
        DateTime dateTo;

        public async Task<List<HistoricalModel.Historical>> GetHistoryFrom(string _dateFrom,string _dateTo,string _game, string _session)
        {
            List<HistoricalModel.Historical> data = new List<HistoricalModel.Historical>();
            try
            {
                // .Date drops the time part, so both bounds are inclusive whole days: a record on
                // dateTo's day is kept even if it has a late time. If dateFrom is after dateTo,
                // the result is empty.
                dateFrom = Convert.ToDateTime(_dateFrom, DateCulture).Date;
                dateTo = Convert.ToDateTime(_dateTo, DateCulture).Date;

                // The comparison is exact and case-sensitive. NACIONAL also filters on session,
                // ALL ignores game and session, and any other value filters on game alone.
                if(_game == "NACIONAL")
                {
                    data = GS.Historical.historical.Where(x => x.game == _game)
                                                .Where(x => x.session == _session)
                                                .Where(x => Convert.ToDateTime(x.fdate, DateCulture).Date >= dateFrom)
                                                .Where(x => Convert.ToDateTime(x.fdate, DateCulture).Date <= dateTo)
                                                .ToList();

                }
                else if(_game == "ALL")
                {
                    // Dates are parsed again for each record in each Where; one unparseable fdate
                    // throws during ToList, so data keeps the empty list and nothing partial is
                    // returned.
                    data = GS.Historical.historical
                        .Where(x => Convert.ToDateTime(x.fdate, DateCulture).Date >= dateFrom)
                        .Where(x => Convert.ToDateTime(x.fdate, DateCulture).Date <= dateTo)
                        .ToList();
                }
                else
                {
                    data = GS.Historical.historical.Where(x => x.game == _game)                                                
                                                .Where(x => Convert.ToDateTime(x.fdate, DateCulture).Date >= dateFrom)
                                                .Where(x => Convert.ToDateTime(x.fdate, DateCulture).Date <= dateTo)
                                                .ToList();
                }




            }
            catch (Exception e)
            {
                BELRAVEL.DebugMessage("localservice", e.Message);
            }

            return data;
        }

        public async Task<List<WinnerModel.Winner>> GetWinners(string _type)
        {
            List<WinnerModel.Winner> data = new List<WinnerModel.Winner>();
            try
            {
                // Exact, case-sensitive match of game against _type; no match gives an empty list.
                data = GS.Winners.winners.Where(x => x.game == _type)
                                                .ToList();
            }
            catch (Exception e)
            {
                BELRAVEL.DebugMessage("localservice", e.Message);
            }

            return data;
        }


    }
}
