// Plain stand-in for the game's web server: answers the pages the game calls, from the data files beside it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public static class GameServer
{
	private static HttpListener listener;
	private static string dataFolder;

	// Usage: GameServer <port> [data folder]; runs until killed.
	public static void Main(string[] iArgs)
	{
		Start(int.Parse(iArgs[0]), iArgs.Length > 1 ? iArgs[1] : AppContext.BaseDirectory);
		Thread.Sleep(Timeout.Infinite);
	}

	// Serves http://127.0.0.1:<iPort>/ in the background, reading its data files from iDataFolder.
	public static void Start(int iPort, string iDataFolder)
	{
		dataFolder = iDataFolder;
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
		listener.Start();
		Console.WriteLine("GameServer: listening on port " + iPort);
		HttpListener current = listener;
		new Thread(() => Serve(current)) { IsBackground = true }.Start();
	}

	public static void Stop()
	{
		if (listener != null) listener.Close();
		listener = null;
	}

	private static void Serve(HttpListener iListener)
	{
		while (iListener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = iListener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				HttpListenerRequest request = context.Request;
				NameValueCollection fields = HttpUtility.ParseQueryString(request.Url.Query);
				if (request.HasEntityBody)
				{
					using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
					{
						fields.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
					}
				}
				StringBuilder line = new StringBuilder("GameServer: " + request.Url.AbsolutePath);
				foreach (string key in fields.AllKeys) line.Append(" " + key + "=" + fields[key]);
				Console.WriteLine(line);

				byte[] body = Encoding.UTF8.GetBytes(Answer(Path.GetFileName(request.Url.AbsolutePath), fields));
				context.Response.ContentType = "application/json";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine("GameServer: " + e.Message);
				context.Response.Abort();
			}
		}
	}

	private static string Answer(string iPage, NameValueCollection iFields)
	{
		if (iPage == "GetServerUTCTime.php")
		{
			return Json(new Dictionary<string, object> { { "ServerTime", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) } });
		}
		if (iPage.StartsWith("KTB2_Vars") && iPage.EndsWith(".php"))
		{
			return File.ReadAllText(Path.Combine(dataFolder, "KTB2_Vars.json"));
		}
		if (iPage.StartsWith("PlayerLogin") && iPage.EndsWith(".php"))
		{
			JsonObject login = JsonNode.Parse(File.ReadAllText(Path.Combine(dataFolder, "PlayerLogin.json"))).AsObject();
			string ghid = iFields["GHID"];
			login["GHID"] = string.IsNullOrEmpty(ghid) ? Guid.NewGuid().ToString("N").Substring(0, 12) : ghid;
			login["isHacker"] = 0;
			return login.ToJsonString();
		}
		if (iPage == "android_verify_iap_prime31.php" || iPage == "amazon_verify_iap_rvs.php")
		{
			return Json(new Dictionary<string, object>
			{
				{ "verificationResult", "0" },
				{ "iapProduct", iFields["productID"] ?? iFields["sku"] },
				{ "iapLog", "receipt refused by the server stand-in" },
				{ "ghLog", "GHID " + iFields["GHID"] },
			});
		}
		return Json(new Dictionary<string, object> { { "result", "ok" } });
	}

	private static string Json(Dictionary<string, object> iAnswer)
	{
		return JsonSerializer.Serialize(iAnswer);
	}
}
