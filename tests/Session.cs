using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Plays the game as a user does: the console player with typed commands, reaching the server
/// stand-in on a loopback port through http_proxy.
/// </summary>
public static class Session
{
    static readonly Lazy<int> server = new Lazy<int>(() => StartServer(null));

    /// <summary>
    /// The whole lawn, row by row, dragging the mower from the middle, then the release.
    /// </summary>
    public const string MowAll = "pointer 53 1216\nframes 260\npointer 552 1216\nframes 200\n"
        + "pointer 667 1088\nframes 70\npointer 53 1088\nframes 245\npointer 53 960\nframes 52\npointer 667 960\nframes 245\n"
        + "pointer 667 832\nframes 52\npointer 53 832\nframes 245\npointer 53 704\nframes 52\npointer 667 704\nframes 245\n"
        + "pointer 667 576\nframes 52\npointer 53 576\nframes 245\npointer 53 448\nframes 52\npointer 667 448\nframes 245\n"
        + "pointer 667 288\nframes 65\npointer 53 288\nframes 245\ntap LawnMower click_up\n";

    /// <summary>
    /// A server stand-in of its own, answering only the hosts given (all, for null).
    /// </summary>
    public static int StartServer(string[] hosts)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Servers.Start(port, hosts);
        return port;
    }

    public static string NewDataFolder()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lawn-test-" + Guid.NewGuid())).FullName;
    }

    /// <summary>
    /// What the player printed, cut into steps: step 0 is the boot, step N what the N-th command printed.
    /// A setting NAME=VALUE is given to the player's environment.
    /// </summary>
    public static string[] Play(string commands, string data = null, int port = 0, string lang = "en_US.UTF-8", string setting = null)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
        };
        start.Environment["LANG"] = lang;
        start.Environment["http_proxy"] = "http://127.0.0.1:" + (port == 0 ? server.Value : port);
        start.Environment["PERSISTENT_DATA_PATH"] = data ?? NewDataFolder();
        start.Environment.Remove("no_proxy");
        start.Environment.Remove("NO_PROXY");
        if (setting != null)
        {
            string[] pair = setting.Split('=', 2);
            start.Environment[pair[0]] = pair[1];
        }
        using (Process player = Process.Start(start))
        {
            player.StandardInput.Write(commands);
            player.StandardInput.Close();
            string output = player.StandardOutput.ReadToEnd();
            player.WaitForExit();
            return ("\n" + output).Split("\n> ");
        }
    }
}
