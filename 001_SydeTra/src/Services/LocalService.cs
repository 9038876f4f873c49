using SydeTra.Models;
using FENRELIA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydeTra.Services
{
    public class LocalService
    {
        DateTime dateFrom;
        DateTime dateTo;

        public async Task<List<HistoricalModel.Historical>> GetHistoryFrom(string _dateFrom,string _dateTo,string _game, string _session)
        {
            List<HistoricalModel.Historical> data = new List<HistoricalModel.Historical>();
            try
            {
                dateFrom = Convert.ToDateTime(_dateFrom).Date;
                dateTo = Convert.ToDateTime(_dateTo).Date;

                if(_game == "NACIONAL")
                {
                    data = GS.Historical.historical.Where(x => x.game == _game)
                                                .Where(x => x.session == _session)
                                                .Where(x => Convert.ToDateTime(x.fdate).Date >= dateFrom)
                                                .Where(x => Convert.ToDateTime(x.fdate).Date <= dateTo)
                                                .ToList();

                }
                else if(_game == "ALL")
                {
                    data = GS.Historical.historical
                        .Where(x => Convert.ToDateTime(x.fdate).Date >= dateFrom)
                        .Where(x => Convert.ToDateTime(x.fdate).Date <= dateTo)
                        .ToList();
                }
                else
                {
                    data = GS.Historical.historical.Where(x => x.game == _game)                                                
                                                .Where(x => Convert.ToDateTime(x.fdate).Date >= dateFrom)
                                                .Where(x => Convert.ToDateTime(x.fdate).Date <= dateTo)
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
