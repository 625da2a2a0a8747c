// Stand-in for the game server, run on this machine at ServerExamination.BaseURL: it takes the
// clears that ClearObj sends (/clear.php?stage=N) and serves the hint texts that HintTextDL
// downloads (/hinttext.php?stage=N&key=K) from the texts put in `hints`.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

public class GameServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();

	/// <summary>Stage numbers of the clears received, in order.</summary>
	public readonly List<int> clears = new List<int>();

	/// <summary>Hint texts by "stage/key".</summary>
	public readonly Dictionary<string, string> hints = new Dictionary<string, string>();

	public GameServer(string baseUrl)
	{
		listener.Prefixes.Add(baseUrl.TrimEnd('/') + "/");
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string stage = ctx.Request.QueryString["stage"];
			string body = null;
			switch (ctx.Request.Url.AbsolutePath)
			{
				case "/clear.php":
					lock (clears) clears.Add(int.Parse(stage));
					Engine.Print("server: clear of stage " + stage);
					body = "ok";
					break;
				case "/hinttext.php":
					lock (hints) hints.TryGetValue(stage + "/" + ctx.Request.QueryString["key"], out body);
					break;
			}
			ctx.Response.StatusCode = body == null ? 404 : 200;
			byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}
	}

	public void Dispose() => listener.Close();
}
