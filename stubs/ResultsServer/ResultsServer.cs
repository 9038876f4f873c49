// Stand-in for the lottery results web service (it cannot be had here), bound to 127.0.0.1 only.
// It answers what Services/ElvivioRestService.cs asks, from a data file of draws and winners:
// last_winning_numbers/ (each game's latest draw), history/ (the draws), winning_people/ (the
// winners), and PUT subscribe/ (stores the registration id).
// Start: ResultsServer <port> [data file, sample.json by default]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace ResultsServer
{
    public class Server : IDisposable
    {
        /// <summary>The key under winning_numbers for each game (and, for NACIONAL, session) of the draws.</summary>
        static readonly Dictionary<string, string> Keys = new Dictionary<string, string>
        {
            ["LOTO"] = "Loto", ["SUPER KINO TV"] = "SuperKinoTV", ["QUINIELA PALE"] = "QuinielaPaleElectronico0855PM",
            ["PEGA 3  MAS"] = "Pega3", ["NACIONAL TARDE"] = "LoteriaNacional0130PM", ["NACIONAL NOCHE"] = "LoteriaNacional0900PM",
            ["LOTO POOL"] = "LotoPool", ["LOTERIA REAL"] = "LotoRealTarde", ["SUPER BINGO TV"] = "SuperBingoTV",
        };

        readonly HttpListener listener = new HttpListener();
        readonly JsonObject data;
        public readonly HashSet<string> Subscribers = new HashSet<string>();

        public Server(int port, string dataFile)
        {
            data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/backend/restserver/");
            listener.Start();
            Task.Run(Serve);
        }

        public static void Main(string[] args)
        {
            var file = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "sample.json");
            using (new Server(int.Parse(args[0]), file))
            {
                Console.WriteLine($"results server on http://127.0.0.1:{args[0]}/backend/restserver/ with {file}");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var request = context.Request;
                var body = new StreamReader(request.InputStream).ReadToEnd();
                var route = request.HttpMethod + " " + request.Url.AbsolutePath.Split("/restserver/")[1].Trim('/');
                var (status, answer) = Answer(route, body);
                Console.WriteLine($"{route} -> {status}");
                var bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes);
                context.Response.Close();
            }
        }

        (int, JsonObject) Answer(string route, string body)
        {
            var draws = data["draws"].AsArray().Select(d => d.AsObject()).ToList();
            switch (route)
            {
                case "GET last_winning_numbers":
                    var latest = new JsonObject();
                    foreach (var game in draws.GroupBy(Key).Where(g => g.Key != null))
                        latest[game.Key] = LastResult(game.OrderBy(Date).ThenBy(d => (string)d["lot_number"]).Last());
                    return Ok("winning_numbers", latest);
                case "GET history":
                    return Ok("historical", new JsonArray(draws.OrderByDescending(Date).Select(History).ToArray()));
                case "GET winning_people":
                    return Ok("winners", data["winners"].DeepClone());
                case "PUT subscribe":
                    var id = (string)JsonNode.Parse(body.Length > 0 ? body : "{}")?["registration_id"];
                    if (string.IsNullOrEmpty(id))
                        return (400, Message(400, "registration_id requerido"));
                    lock (Subscribers)
                        Subscribers.Add(id);
                    return (200, Message(200, "registration_id guardado"));
                default:
                    return (404, Message(404, "no existe " + route));
            }
        }

        static string Key(JsonObject draw)
        {
            var game = (string)draw["game"];
            return Keys.GetValueOrDefault(game == "NACIONAL" ? game + " " + draw["session"] : game);
        }

        static DateTime Date(JsonObject draw) =>
            DateTime.ParseExact((string)draw["fdate"], "dd/MM/yyyy", CultureInfo.InvariantCulture);

        static JsonObject LastResult(JsonObject draw)
        {
            var result = new JsonObject { ["LotoFecha"] = (string)draw["fdate"] };
            var numbers = draw["numbers"].AsArray();
            for (int i = 0; i < numbers.Count; i++)
                result[$"Num{i + 1:00}"] = (string)numbers[i];
            foreach (var jackpot in draw["jackpots"]?.AsObject() ?? new JsonObject())
                result[jackpot.Key] = jackpot.Value.DeepClone();
            return result;
        }

        static JsonNode History(JsonObject draw) => new JsonObject
        {
            ["game"] = (string)draw["game"], ["session"] = (string)draw["session"] ?? "",
            ["lot_number"] = (string)draw["lot_number"], ["fdate"] = (string)draw["fdate"],
            ["winning_numbers"] = string.Join(" - ", draw["numbers"].AsArray().Select(n => (string)n)),
        };

        static (int, JsonObject) Ok(string name, JsonNode value)
        {
            var answer = Message(200, "OK");
            answer[name] = value;
            return (200, answer);
        }

        static JsonObject Message(int code, string text) =>
            new JsonObject { ["sceResponseCode"] = code, ["sceResponseMsg"] = text };

        public void Dispose() => listener.Close();
    }
}
