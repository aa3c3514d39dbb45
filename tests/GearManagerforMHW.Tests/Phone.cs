using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AndroidStandIn;
using GearManagerforMHW.Services;
using Xunit;

// The app keeps static state (the application context, StorageManager's database): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GearManagerforMHW.Tests
{
    /// <summary>Starts the app in the stand-in's host, as the launcher does, with its own data folder.</summary>
    static class Phone
    {
        public static string NewFolder() => Directory.CreateTempSubdirectory("gear-test").FullName;

        public static Host Start(string dataFolder = null) => new Host(typeof(MainActivity), dataFolder ?? NewFolder());

        /// <summary>Opens the armour chooser of the Nth slot and picks the armour.</summary>
        public static string PickArmor(Host host, int slot, string armor)
        {
            host.Run($"tap slot_icon {slot}");
            return host.Run("tap " + armor);
        }

        public static string[] Lines(string screen, Func<string, bool> match) =>
            screen.Split('\n').Select(line => line.Trim()).Where(match).ToArray();
    }

    /// <summary>The stub server (python3 -m http.server) on a free loopback port, serving a folder.</summary>
    sealed class StubServer : IDisposable
    {
        public static readonly string Files = FindFiles(AppContext.BaseDirectory);
        readonly Process process;

        public StubServer(string folder = null)
        {
            var port = FreePort();
            var start = new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory \"{folder ?? Files}\"")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            process = Process.Start(start);
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            ConfigService.BaseAddress = $"http://127.0.0.1:{port}/";
            for (var tries = 0; ; tries++)
            {
                try
                {
                    using var client = new TcpClient("127.0.0.1", port);
                    return;
                }
                catch (SocketException) when (tries < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>A folder served in place of stubs/server: this config, and the stub database or none.</summary>
        public static string Folder(string config, bool database = true)
        {
            var folder = Phone.NewFolder();
            File.WriteAllText(Path.Combine(folder, "config.json"), config);
            if (database) File.Copy(Path.Combine(Files, "database.json"), Path.Combine(folder, "database.json"));
            return folder;
        }

        /// <summary>Points the app at a port where nothing listens.</summary>
        public static void Down() => ConfigService.BaseAddress = $"http://127.0.0.1:{FreePort()}/";

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string FindFiles(string folder) =>
            Directory.Exists(Path.Combine(folder, "stubs", "server")) ? Path.Combine(folder, "stubs", "server") : FindFiles(Path.GetDirectoryName(folder.TrimEnd('/')));

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
