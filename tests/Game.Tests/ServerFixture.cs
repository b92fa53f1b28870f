// Starts the game server's stand-in in-process on a free loopback port, points the game at it (GH_SERVER_URL,
// under a path of its own: the server answers by file name) and keeps the console's text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

public sealed class ServerFixture : IDisposable
{
	private readonly string oldUrl = Environment.GetEnvironmentVariable("GH_SERVER_URL");
	private readonly TextWriter oldOut = Console.Out;
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter writer;
	private static int fixtureCount = 0;
	private readonly string path = "/test" + ++fixtureCount + "/";
	private readonly bool isRunning;
	private readonly string folder = Directory.CreateTempSubdirectory("GameServer").FullName;

	/// <summary>iVars: KTB2_Vars.json's text (null: the shipped file); iLogin: PlayerLogin.json's (no reward, so
	/// no boss is needed); iIsRunning false: a closed port.</summary>
	public ServerFixture(string iVars = null, string iLogin = "{}", bool iIsRunning = true)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		File.WriteAllText(Path.Combine(folder, "KTB2_Vars.json"), iVars ?? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "KTB2_Vars.json")));
		File.WriteAllText(Path.Combine(folder, "PlayerLogin.json"), iLogin);
		writer = TextWriter.Synchronized(output);
		Console.SetOut(writer);
		if(iIsRunning) GameServer.Start(port, folder);
		isRunning = iIsRunning;
		Environment.SetEnvironmentVariable("GH_SERVER_URL", "http://127.0.0.1:" + port + path);
	}

	/// <summary>Read under the lock the synchronized writer takes for each of the server thread's writes.</summary>
	public string Log { get { lock(writer) return output.ToString(); } }

	/// <summary>The request lines ("GameServer: /path field=value ...") under this fixture's path holding iText.</summary>
	public IEnumerable<string> Lines(string iText)
	{
		return Log.Split('\n').Where(l => l.StartsWith("GameServer: " + path) && l.Contains(iText));
	}

	public int Count(string iText)
	{
		return Lines(iText).Count();
	}

	public void Dispose()
	{
		if(isRunning) GameServer.Stop();
		Console.SetOut(oldOut);
		Environment.SetEnvironmentVariable("GH_SERVER_URL", oldUrl);
		Directory.Delete(folder, true);
	}
}
