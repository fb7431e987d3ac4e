/*
 * Starts a python3 SMTP script found in the folder of the calling source file, on a port obtained
 * by briefly binding a loopback listener to port 0. The constructor waits until the script prints
 * "ready". Messages reads the numbered .txt files the script writes and splits each into summary
 * lines and body. Dispose kills the process if it is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>
    /// A real SMTP server on 127.0.0.1 (smtp_server.py beside this file, on Debian's python3-aiosmtpd) on a free port,
    /// saving the messages it accepts into a folder; stopped on Dispose.
    /// </summary>
    internal sealed class SmtpServer : IDisposable
    {
        private readonly Process _process;
        private readonly string _folder;

        /// <summary>
        /// CallerFilePath fills source with the path of the calling source file, which is where the
        /// script is looked up.
        /// </summary>
        public SmtpServer(string folder, [CallerFilePath] string source = "")
        {
            _folder = folder;
            Directory.CreateDirectory(folder);
            // Port 0 lets the system pick a free port; the listener is stopped at once so that the
            // script can bind the same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var script = Path.Combine(Path.GetDirectoryName(source), "smtp_server.py");
            _process = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"\"{script}\" {Port} \"{folder}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the script writes its first line; if the script exits without output,
            // the line is null and the exception message ends after the colon.
            var line = _process.StandardOutput.ReadLine();
            if (line != "ready")
                throw new InvalidOperationException("Сервер SMTP не запустился: " + line);
        }

        public int Port { get; }

        /// <summary>The messages accepted, in order: the summary's "name: value" lines (repeated names joined by a line break), "body" the rest.</summary>
        public List<Dictionary<string, string>> Messages()
        {
            // Files are sorted by their numeric names, so 10 comes after 9; a name that is not a
            // number throws FormatException.
            return Directory.GetFiles(_folder, "*.txt").OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f))).Select(file =>
            {
                var text = File.ReadAllText(file);
                // The marker is 7 characters long, hence at + 7; a file without it leaves at at
                // -1, and Substring(0, at) below throws.
                var at = text.IndexOf("\nbody:\n", StringComparison.Ordinal);
                var values = new Dictionary<string, string> { ["body"] = text.Substring(at + 7) };
                foreach (var line in text.Substring(0, at).Split('\n'))
                {
                    var colon = line.IndexOf(": ", StringComparison.Ordinal);
                    // A line without ": " counts as a name, with any trailing colon removed, and
                    // an empty value.
                    var name = colon < 0 ? line.TrimEnd(':') : line.Substring(0, colon);
                    var value = colon < 0 ? "" : line.Substring(colon + 2);
                    values[name] = values.TryGetValue(name, out var before) ? before + "\n" + value : value;
                }
                return values;
            }).ToList();
        }

        public void Dispose()
        {
            // Kill is skipped for a process that has already exited, and WaitForExit lets the exit
            // finish before the handle is disposed.
            if (!_process.HasExited)
                _process.Kill();
            _process.WaitForExit();
            _process.Dispose();
        }
    }
}
