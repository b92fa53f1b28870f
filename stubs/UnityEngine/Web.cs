// Stand-in for Unity's WWW and WWWForm: real HTTP in the background (System.Net.Http), file:// read from disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public WWWForm() { }
		public void AddField(string iFieldName, string iValue) { fields.Add(new KeyValuePair<string, string>(iFieldName, iValue)); }
		public void AddField(string iFieldName, int iValue) { AddField(iFieldName, iValue.ToString()); }
	}

	/// <summary>
	/// Setting: when the environment variable GH_SERVER_URL is set (e.g. "http://127.0.0.1:5123/"), a URL starting
	/// with https://www.game-server.example/ goes to that address instead (read when the request is made).
	/// </summary>
	public class WWW : IDisposable
	{
		const string SERVER_URL = "https://www.game-server.example/";
		static readonly HttpClient client = new HttpClient();

		readonly Task request;
		byte[] data;
		string failure;

		public WWW(string iUrl) : this(iUrl, null) { }

		public WWW(string iUrl, WWWForm iForm)
		{
			string server = Environment.GetEnvironmentVariable("GH_SERVER_URL");
			string target = !string.IsNullOrEmpty(server) && iUrl.StartsWith(SERVER_URL) ? server.TrimEnd('/') + "/" + iUrl.Substring(SERVER_URL.Length) : iUrl;
			request = Task.Run(() => Fetch(target, iForm));
		}

		public bool isDone { get { return request.IsCompleted; } }
		/// <summary>Null on success; the failure's message, or "code reason" for an HTTP error.</summary>
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>A new texture of the downloaded image each time (8x8 when it is not an image, as in Unity).</summary>
		public Texture2D texture
		{
			get
			{
				Texture2D made = new Texture2D(2, 2);
				LoadImageIntoTexture(made);
				return made;
			}
		}

		public void LoadImageIntoTexture(Texture2D iTexture)
		{
			if (!iTexture.LoadImage(bytes)) iTexture.Resize(8, 8);
		}

		public void Dispose() { }

		/// <summary>Spaces as '+', like Unity.</summary>
		public static string EscapeURL(string iText) { return WebUtility.UrlEncode(iText); }

		async Task Fetch(string iTarget, WWWForm iForm)
		{
			try
			{
				if (iTarget.StartsWith("file://"))
				{
					data = await File.ReadAllBytesAsync(new Uri(iTarget).LocalPath);
					return;
				}
				HttpResponseMessage response = iForm == null ? await client.GetAsync(iTarget) : await client.PostAsync(iTarget, new FormUrlEncodedContent(iForm.fields));
				data = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}
	}
}
