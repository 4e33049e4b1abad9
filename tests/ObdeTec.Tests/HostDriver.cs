// Drives the app on the phone stand-in (stubs/Host) as a person would: starts the host in its own
// process against a server, on a fresh data folder, sends it command lines and reads the screen
// text that it prints.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace ObdeTec.Tests
{
    public sealed class HostDriver : IDisposable
    {
        readonly string serverUrl, line1Number;
        Process process;
        readonly StringBuilder output = new StringBuilder();
        StringBuilder block;
        string screen = "";

        /// <summary>The phone's storage, a new folder for each driver.</summary>
        public string DataDir { get; }

        public HostDriver(string serverUrl, string deepLink = null, string line1Number = "5551234567")
        {
            DataDir = Path.Combine(Path.GetTempPath(), "obdetec-phone-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
            this.serverUrl = serverUrl;
            this.line1Number = line1Number;
            Start(deepLink);
        }

        void Start(string deepLink)
        {
            string dir = AppContext.BaseDirectory;
            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                WorkingDirectory = dir,
            };
            start.ArgumentList.Add(Path.Combine(dir, "Host.dll"));
            if (deepLink != null)
                start.ArgumentList.Add(deepLink);
            start.Environment["ANDROID_DATA_DIR"] = DataDir;
            start.Environment["ANDROID_LINE1_NUMBER"] = line1Number;
            start.Environment["OBDETEC_SERVICE_URL"] = serverUrl;
            start.Environment["OBDETEC_METRICS_URL"] = serverUrl + "/v1/events";
            process = new Process { StartInfo = start };
            process.OutputDataReceived += (s, e) => OnLine(e.Data);
            process.Start();
            process.BeginOutputReadLine();
        }

        /// <summary>Quits the app and launches it again on the same storage.</summary>
        public void Restart(string deepLink = null)
        {
            Send("quit");
            process.WaitForExit();
            lock (output)
                screen = "";
            Start(deepLink);
        }

        void OnLine(string line)
        {
            if (line == null)
                return;
            lock (output)
            {
                output.AppendLine(line);
                if (line.StartsWith("[screen]", StringComparison.Ordinal))
                    block = new StringBuilder();
                if (block != null)
                    block.AppendLine(line);
                if (line == "[end]" && block != null)
                {
                    screen = block.ToString();
                    block = null;
                }
            }
        }

        /// <summary>The last screen the host printed.</summary>
        public string Screen
        {
            get { lock (output) return screen; }
        }

        /// <summary>All that the host printed so far.</summary>
        public string Output
        {
            get { lock (output) return output.ToString(); }
        }

        /// <summary>Sends one command line (tap, type, pick, check, back, answer, unlock, broadcast ...).</summary>
        public void Send(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>Takes a new user through the terms, the profile survey and the intro.</summary>
        public void Onboard()
        {
            foreach (string line in new[] { "check checkTerms", "tap \"Accept All\"", "pick dob 1980-05-01", "tap Female", "type zipcode 94105",
                "pick maritalStatus Married", "pick income $50,000", "tap childrenNoRadio", "tap Submit", "tap \"Get Started\"" })
                Send(line);
        }

        /// <summary>Waits until the screen shows the text, and returns the screen.</summary>
        public string WaitFor(string text, int seconds = 60)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < deadline && !process.HasExited)
            {
                string now = Screen;
                if (now.Contains(text))
                    return now;
                Thread.Sleep(100);
            }
            throw new TimeoutException("The screen never showed \"" + text + "\". The host printed:\n" + Output);
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill(true);
            process.WaitForExit();
            process.Dispose();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
