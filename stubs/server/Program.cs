// Stand-in of the game's server: serves the form POSTs to /sanalchat/Cylatia2.php, keeping the
// players in memory. "Giris" makes a player and answers its id; "LevelUpdate" stores a level.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

public static class GameServer
{
	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Console.WriteLine("game server listening on port " + args[0]);
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}

	/// <summary>Listens on the port (the game reaches it through http_proxy) and serves requests until the process ends.</summary>
	public static HttpListener Start(int port)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add("http://+:" + port + "/");
		listener.Start();
		var players = new Dictionary<string, string>();
		int lastId = 0;
		new System.Threading.Thread(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); } catch (HttpListenerException) { return; }
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				var form = HttpUtility.ParseQueryString(body);
				string answer = "";
				lock (players)
				{
					if (context.Request.Url.AbsolutePath != "/sanalchat/Cylatia2.php" || context.Request.HttpMethod != "POST")
						context.Response.StatusCode = 404;
					else if (form["action"] == "Giris")
						players[answer = (++lastId).ToString()] = "0";
					else if (form["action"] == "LevelUpdate" && form["id"] != null && form["Level"] != null)
						answer = players[form["id"]] = form["Level"];
					else
						context.Response.StatusCode = 400;
				}
				Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body + " -> " + context.Response.StatusCode + " " + answer);
				byte[] reply = Encoding.UTF8.GetBytes(answer);
				context.Response.OutputStream.Write(reply, 0, reply.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return listener;
	}
}
