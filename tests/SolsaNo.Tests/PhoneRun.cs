/*
 * Drives the phone app as a separate dotnet process and starts a server host for it. Run writes a
 * command script into the data directory, launches the app assembly with the test project's
 * runtime and dependency files, points it at the server through an environment variable, and
 * returns everything it printed. StartServer writes optional seed JSON to a temp file and starts
 * ServerHost with a port-0 URL plus a port from FreePort, and NewDataDir gives each caller a fresh
 * directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using SolsaNo.Server;

namespace SolsaNo.Tests
{
    /// <summary>
    /// Runs the phone stand-in as its user does: its own process, a script of commands, the screens it prints.
    /// </summary>
    public static class PhoneRun
    {
        public static string Run(string serverUrl, string dataDir, string script, params string[] args)
        {
            var dir = AppContext.BaseDirectory;
            var scriptFile = Path.Combine(dataDir, "script.txt");
            Directory.CreateDirectory(dataDir);
            File.WriteAllText(scriptFile, script);
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            // dotnet exec with the test project's runtimeconfig and deps files runs the phone
            // assembly found beside the tests with the tests' own dependency set; caller arguments
            // follow the data and script options.
            foreach (var arg in new[] { "exec", "--runtimeconfig", Path.Combine(dir, "SolsaNo.Tests.runtimeconfig.json"),
                "--depsfile", Path.Combine(dir, "SolsaNo.Tests.deps.json"), Path.Combine(dir, "SolsaNo.Phone.dll"),
                "--data", dataDir, "--script", scriptFile })
                start.ArgumentList.Add(arg);
            foreach (var arg in args)
                start.ArgumentList.Add(arg);
            // The server URL reaches the app only through this environment variable, not through
            // the command line.
            start.Environment["SOLSANO_SERVER"] = serverUrl;
            using var process = Process.Start(start);
            // Both streams are read asynchronously before waiting, so a full pipe buffer on either
            // one cannot stall the child while the test waits for it to exit.
            var output = process.StandardOutput.ReadToEndAsync();
            var errors = process.StandardError.ReadToEndAsync();
            // Two minutes at most; on timeout the whole process tree is killed and whatever stdout
            // holds goes into the exception message.
            if (!process.WaitForExit(120000))
            {
                process.Kill(true);
                throw new TimeoutException("the phone did not finish its script:\n" + output.Result);
            }
            // Stdout comes first and stderr is appended after it, so the two are not interleaved
            // in the order they were printed.
            return output.Result + errors.Result;
        }

        /// <summary>
        /// A server stand-in on free ports with the given seed (JSON text, or null for none).
        /// </summary>
        public static async Task<ServerHost> StartServer(string seed = null)
        {
            string seedFile = null;
            if (seed != null)
                File.WriteAllText(seedFile = Path.GetTempFileName(), seed);
            return await ServerHost.StartAsync("http://127.0.0.1:0", seedFile, FreePort());
        }

        /// <summary>
        /// A GUID in "N" form keeps each directory name unique and free of dashes.
        /// </summary>
        public static string NewDataDir() => Path.Combine(Path.GetTempPath(), "solsano-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Binding a listener to port 0 makes the OS choose an unused port, which is read back and
        /// released at once.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
