// Stand-in for the game's backend, the PHP pages on the game's server: a small HTTP program on
// 127.0.0.1 (port from its argument) that keeps the published levels and the votes in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public static class Backend
{
	static readonly Dictionary<string, string> levels = new Dictionary<string, string>();

	/// <summary>The votes taken: the level's code and its score.</summary>
	public static readonly List<KeyValuePair<string, string>> votes = new List<KeyValuePair<string, string>>();

	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Console.WriteLine("Game backend on http://127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(() => Serve(listener)) { IsBackground = true }.Start();
		return listener;
	}

	static void Serve(HttpListener listener)
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (HttpListenerException) { return; }
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			string answer;
			lock (levels) answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), HttpUtility.ParseQueryString(body));
			if (answer == null) context.Response.StatusCode = 404;
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	static string Answer(string page, NameValueCollection form)
	{
		switch (page)
		{
			case "maxNumberOfElements.php":
				return levels.Count.ToString();
			case "insertCode.php":
				levels[form["id"] ?? ""] = form["code"] ?? "";
				return "";
			case "enterCodeFoPlayingLevel.php":
				string level;
				return levels.TryGetValue(form["codeToCheck"] ?? "", out level) ? level : "error";
			case "submitVote.php":
				votes.Add(new KeyValuePair<string, string>(form["codeToCheck"], form["voteScore"]));
				return "";
		}
		return null;
	}
}
