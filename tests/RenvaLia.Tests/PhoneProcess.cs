using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace RenvaLia.Tests
{
    // A phone for the job tests: the AndroidHost program in a process of its own (the app keeps its state in statics),
    // its own data folder, commands on standard input and the screen print (ending "== end") on standard output.
    public sealed class PhoneProcess : IDisposable
    {
        public static readonly string Root = FindRoot();
        readonly Process process;
        /// <summary>
        /// Each phone gets its own temporary folder, removed on Dispose.
        /// </summary>
        public readonly string DataDir = Directory.CreateTempSubdirectory("renvalia-phone").FullName;
        public string Screen { get; private set; }

        // settings: the JSON of LocalSettings fields the phone starts with (a test's own setting, e.g. the server 127.0.0.1)
        public PhoneProcess(string settings = null, string lang = "en_US.UTF-8")
        {
            // Without settings no preferences file is written, and the app starts with its own
            // defaults.
            if (settings != null)
            {
                Directory.CreateDirectory(Path.Combine(DataDir, "shared_prefs"));
                // The JSON is stored as the string AppSettings3. It is escaped because its quotes
                // would otherwise break the XML.
                File.WriteAllText(Path.Combine(DataDir, "shared_prefs", "garriren.renvalia_preferences.xml"),
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<map>\n  <string name=\"AppSettings3\">" + System.Security.SecurityElement.Escape(settings) + "</string>\n</map>\n");
            }
            // The build configuration is the name of the folder above the test binaries' folder,
            // so the host of the same build is run.
            string config = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory)).Parent.Name;
            var start = new ProcessStartInfo("dotnet", Path.Combine(Root, "stubs", "AndroidHost", "bin", config, "net10.0", "AndroidHost.dll"))
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false, StandardOutputEncoding = Encoding.UTF8
            };
            // ANDROID_DATA points the host at this phone's folder.
            start.Environment["ANDROID_DATA"] = DataDir;
            start.Environment["LANG"] = lang;
            process = Process.Start(start);
            // The host prints a screen on start, so Screen is set before any command.
            Screen = ReadPrint();
        }

        public string Do(string command)
        {
            process.StandardInput.WriteLine(command);
            // Each command is answered by exactly one screen print.
            return Screen = ReadPrint();
        }

        // Runs the phone until its screen holds the text (socket replies come on other threads).
        public string WaitFor(string text, int ms = 15000)
        {
            // Assert after the loop, so a timeout fails showing the last screen.
            for (var end = DateTime.UtcNow.AddMilliseconds(ms); !Screen.Contains(text) && DateTime.UtcNow < end;) Do("wait 200");
            Xunit.Assert.Contains(text, Screen);
            return Screen;
        }

        string ReadPrint()
        {
            var sb = new StringBuilder();
            // Reading on its own thread lets a silent host fail after 60 s instead of blocking the
            // test run.
            var read = new Thread(() =>
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null && line != "== end") sb.AppendLine(line);
            });
            read.Start();
            if (!read.Join(60000)) throw new TimeoutException("the phone printed no screen: " + sb);
            return sb.ToString();
        }

        public void Dispose()
        {
            // Ask the host to quit first. If it is still running after 5 s, the whole process tree
            // is killed. Errors are ignored because the process may already be gone.
            try { process.StandardInput.WriteLine("quit"); process.WaitForExit(5000); } catch (Exception) { }
            if (!process.HasExited) process.Kill(true);
            try { Directory.Delete(DataDir, true); } catch (Exception) { }
        }

        static string FindRoot()
        {
            var d = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "RenvaLia.sln"))) d = d.Parent;
            return d.FullName;
        }
    }
}

namespace RenvaLia.Tests
{
    // The game server stand-in on 127.0.0.1 at the app's port (UrlConst.SOCKET_PORT), one for the tests that need it;
    // they run one after another in the collection "Game server". Phones reach it by the setting ServerURL 127.0.0.1.
    public sealed class GameServerFixture : IDisposable
    {
        /// <summary>
        /// The port is fixed, so only one server can listen, which is why its tests share one
        /// collection.
        /// </summary>
        public readonly GameServer.Server Server = new GameServer.Server(RenvaLia.SocketAPI.UrlConst.SOCKET_PORT);
        public GameServerFixture() { Server.Start(); }
        public void Dispose() { Server.Stop(); }
    }

    [Xunit.CollectionDefinition("Game server")]
    public sealed class GameServerCollection : Xunit.ICollectionFixture<GameServerFixture> { }
}
