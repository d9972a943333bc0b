// Stand-in for the game's ranking server: it keeps in memory what the game sends and answers the
// game's three requests under /balance/. Listens on 127.0.0.1, on the port given as its argument.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class RankingServer
{
    private readonly Dictionary<string, (string name, int score)> players = new Dictionary<string, (string, int)>();
    private readonly TcpListener listener;

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public RankingServer(int _port)
    {
        listener = new TcpListener(IPAddress.Loopback, _port);
        listener.Start();
        Task.Run(Serve);
    }

    public static void Main(string[] _args)
    {
        RankingServer server = new RankingServer(int.Parse(_args[0]));
        Console.WriteLine("Ranking server on 127.0.0.1:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    private async Task Serve()
    {
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Handle(client));
        }
    }

    // One request a connection; the target may be a path or, through a proxy, a whole URL.
    private void Handle(TcpClient _client)
    {
        using (_client)
        {
            NetworkStream stream = _client.GetStream();
            StreamReader reader = new StreamReader(stream);
            string[] request = reader.ReadLine()?.Split(' ') ?? new string[0];
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            string body = null;
            if (request.Length == 3)
            {
                Uri target = new Uri(new Uri("http://localhost"), request[1]);
                lock (players)
                {
                    body = Answer(target.AbsolutePath, target.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
                        .Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p.Length > 1 ? p[1] : "")));
                }
            }
            byte[] content = Encoding.UTF8.GetBytes(body ?? "not found");
            byte[] head = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK")
                + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head);
            stream.Write(content);
        }
    }

    private string Answer(string _path, Dictionary<string, string> _query)
    {
        switch (_path)
        {
            case "/balance/db_update_score.php":
                int score = int.Parse(_query["score"]);
                if (players.TryGetValue(_query["id"], out var known))
                {
                    score = Math.Max(score, known.score);
                }
                players[_query["id"]] = (_query["name"], score);
                return Place(score).ToString();
            case "/balance/db_get_top_month_100.php":
                return string.Concat(players.OrderByDescending(p => p.Value.score).Take(100).Select(p => p.Key + "|" + p.Value.name + "|" + p.Value.score + "#"));
            case "/balance/db_get_next_opponent.php":
                int mine = int.Parse(_query["score"]);
                var above = players.Values.Where(p => p.score > mine).OrderBy(p => p.score).ToList();
                return above.Count == 0 ? "BEST" : Place(above[0].score) + "|" + above[0].name + "|" + above[0].score;
        }
        return null;
    }

    private int Place(int _score) => 1 + players.Values.Count(p => p.score > _score);
}
