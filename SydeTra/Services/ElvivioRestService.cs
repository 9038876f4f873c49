/*
 * Fetches lottery data over HTTP and turns each JSON reply into the model classes. The base
 * address pUrl is read once from the ELVIVIO_URL environment variable, with a built-in fallback,
 * and each endpoint path is appended by plain concatenation, so the base must end with a slash.
 * When a body cannot be parsed, each method returns a freshly built default object instead of
 * throwing.
 */
using SydeTra.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using FENRELIA;

namespace SydeTra.Services
{
    public class ElvivioRestService
    {

        /// <summary>
        /// Created in the constructor and reused by all four request methods, so default headers
        /// set there apply to every call.
        /// </summary>
        HttpClient httpClient;
        HttpContent httpContent;


        // URL SERVICIO WEB
        static readonly string pUrl = Environment.GetEnvironmentVariable("ELVIVIO_URL") ?? "https://results.example/backend/restserver/";


        public ElvivioRestService()
        {
            httpClient = new HttpClient();
            httpContent = new StringContent("");
            httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // Added to DefaultRequestHeaders, so this header goes out with every GET and PUT this
            // instance makes.
            httpClient.DefaultRequestHeaders.Add("X-Request-Id", "GS.UserLoginData.token");

        }


        public async Task<ElvivioGamesModel.RootObject> GetLastGamesResults()
        {

            var uri = new Uri(pUrl + "last_winning_numbers/");

            // The request sits outside the try, so a connection failure or timeout reaches the
            // caller instead of returning the default object.
            HttpResponseMessage result = await httpClient.GetAsync(uri);

            // Returned if reading or parsing fails; its sceResponseCode is 0 and winning_numbers
            // is null.
            ElvivioGamesModel.RootObject data = new ElvivioGamesModel.RootObject();
            try
            {
                var content = await result.Content.ReadAsStringAsync();
                data = JsonConvert.DeserializeObject<ElvivioGamesModel.RootObject>(content);
                
            }
            catch (Exception e)
            {
                BELRAVEL.DebugMessage("Webservice", e.Message);
            }

            return data;
        }

        public async Task<HistoricalModel.RootObject> GetHistorical()
        {

            var uri = new Uri(pUrl + "history/");

            HttpResponseMessage result = await httpClient.GetAsync(uri);

            HistoricalModel.RootObject data = new HistoricalModel.RootObject();
            try
            {
                var content = await result.Content.ReadAsStringAsync();
                data = JsonConvert.DeserializeObject<HistoricalModel.RootObject>(content);

            }
            catch (Exception e)
            {
                BELRAVEL.DebugMessage("Webservice", e.Message);
            }

            return data;
        }

        public async Task<WinnerModel.RootObject> GetWinners()
        {

            var uri = new Uri(pUrl + "winning_people/");

            HttpResponseMessage result = await httpClient.GetAsync(uri);

            WinnerModel.RootObject data = new WinnerModel.RootObject();
            try
            {
                var content = await result.Content.ReadAsStringAsync();
                data = JsonConvert.DeserializeObject<WinnerModel.RootObject>(content);

            }
            catch (Exception e)
            {
                BELRAVEL.DebugMessage("Webservice", e.Message);
            }

            return data;
        }

        public async Task<SuscribeModel> SuscribeToken(string _token)
        {
            var uri = new Uri(pUrl + "subscribe/");
            SuscribeModel.SuscribeRequest _u = new SuscribeModel.SuscribeRequest();
            _u.registration_id = _token;

            var json = JsonConvert.SerializeObject(_u);
            httpContent = new StringContent(json);
            httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var result = await httpClient.PutAsync(uri, httpContent);
            // Here the body is read before the try, so a read failure reaches the caller and only
            // a parse failure falls back to the empty SuscribeModel.
            var content = await result.Content.ReadAsStringAsync();
            SuscribeModel data = new SuscribeModel();
            try
            {
                data = JsonConvert.DeserializeObject<SuscribeModel>(content);
            }
            catch (Exception e)
            {
                BELRAVEL.DebugMessage("Webservice", e.Message);
            }

            return data;
        }

    }
}
