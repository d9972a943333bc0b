using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the phone would, through the scenes that example/ builds, and plays it.
/// </summary>
public static class Phone
{
    public static StringWriter Log { get; private set; }
    public static RankingServer Server { get; private set; }

    public static GameplayManager Game => Object.FindObjectOfType<GameplayManager>();

    /// <summary>
    /// A new start at the main menu: a fresh ranking server (or none, where the phone has no
    /// connection), the device language, and the game's statics as a new app has them.
    /// </summary>
    public static void Start(bool _online = true, string _language = "en", int _seed = 21)
    {
        Server = _online ? new RankingServer(0) : null;
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + (_online ? Server.Port : FreePort()));
        CultureInfo.CurrentCulture = new CultureInfo(_language);
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Log = new StringWriter();
        Console.SetOut(Log);
        Program.Start(_seed);
    }

    /// <summary>
    /// From the menu into a game, with the first game's help closed.
    /// </summary>
    public static void StartGame()
    {
        Do("send Canvas StartNewGame", "wait 0.5", "send GameplayManager SetHelpDone", "wait 0.2");
    }

    public static void Do(params string[] _lines)
    {
        foreach (string line in _lines)
        {
            Program.Run(line);
        }
    }

    public static T Find<T>(string _name) => GameObject.Find(_name).GetComponent<T>();

    public static string Text(string _name) => Find<Text>(_name).text;

    public static string[] Texts() => Object.FindObjectsOfType<Text>().Select(t => t.text).ToArray();

    public static string Get(string _path) => new HttpClient().GetStringAsync("http://games.example/balance/" + _path).Result;

    public static Block BlockAt(int _x, int _y) => Object.FindObjectsOfType<Block>()
        .FirstOrDefault(b => Mathf.RoundToInt(b.transform.localPosition.x) == _x && Mathf.RoundToInt(b.transform.localPosition.y) == _y);

    /// <summary>
    /// Taps the drop place furthest to one side (-1 left, 1 right) that can be tapped now.
    /// </summary>
    public static void DropOn(int _side)
    {
        TouchBlock place = Object.FindObjectsOfType<TouchBlock>().Where(p => p.GetComponent<BoxCollider2D>().enabled)
            .OrderBy(p => _side * p.transform.position.x).LastOrDefault();
        if (place != null)
        {
            Host.Tap(place.transform.position);
        }
        Host.Run(0.1f);
    }

    private static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
