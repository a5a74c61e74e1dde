using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from an empty engine, empty PlayerPrefs in a temporary folder and the host's scenes.
    /// </summary>
    public abstract class GameTest
    {
        static readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

        /// <summary>Every web request of the tests goes through the weather server stand-in, as http_proxy sends
        /// the host's: set before any request, since the client keeps the proxy of its first one.</summary>
        static readonly WeatherServer weatherServer = StartWeatherServer();

        static WeatherServer StartWeatherServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            WeatherServer server = new WeatherServer(port, WeatherServer.DefaultAppId);
            server.Start();
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
            return server;
        }

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("GAME_PREFS_DIR", prefsFolder);
            // The online services' stand-ins keep their data in files beside the PlayerPrefs.
            if (Directory.Exists(prefsFolder)) foreach (string f in Directory.GetFiles(prefsFolder)) File.Delete(f);
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            Scenes.Register();
        }

        /// <summary>Loads a host scene and runs a frame, so Start has run.</summary>
        protected static void Load(string scene)
        {
            Engine.LoadScene(scene);
            Engine.RunFrames(1);
        }

        protected static T Find<T>(string name) => Engine.FindInScene(name).GetComponent<T>();

        /// <summary>Runs host command lines as typed; none may fail.</summary>
        protected static void Run(params string[] lines)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { foreach (string line in lines) Commands.Run(line); }
            finally { Console.SetOut(console); }
            Assert.False(output.ToString().Contains("Command failed"), output.ToString());
        }
    }
}
