// Stand-in for the game's server, on loopback: records the logs and logins the game posts, and
// gives a voucher for each passed game; everything is kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

namespace Server
{
	public static class GameServer
	{
		private static Dictionary<string, List<string>> _vouchers = new Dictionary<string, List<string>>();

		public static void Main(string[] args)
		{
			int port = 8765;
			if (args.Length > 1 && args[0] == "--port")
			{
				port = int.Parse(args[1]);
			}

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("Listening on http://127.0.0.1:" + port + "/json/");

			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				Dictionary<string, string> form = ParseForm(body);
				Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + string.Join(" ", form));

				string answer = Answer(context.Request.HttpMethod, context.Request.Url.AbsolutePath, form);
				context.Response.StatusCode = answer == null ? 404 : 200;
				context.Response.ContentType = "application/json";
				byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "{\"error\": \"not found\"}");
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		private static Dictionary<string, string> ParseForm(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=', 2);
				form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty;
			}
			return form;
		}

		private static string Get(Dictionary<string, string> form, string key)
		{
			string value;
			return form.TryGetValue(key, out value) ? value : string.Empty;
		}

		/// <summary>
		/// A log of a game of type 1 (a passed level) earns the device a voucher. The answer lists
		/// the device's vouchers when the player is signed in, else counts them.
		/// </summary>
		private static string Answer(string method, string path, Dictionary<string, string> form)
		{
			if (method == "POST" && path == "/json/log")
			{
				string device = Get(form, "device");
				if (!_vouchers.ContainsKey(device))
				{
					_vouchers[device] = new List<string>();
				}
				if (Get(form, "type") == "1")
				{
					_vouchers[device].Add(Get(form, "city") + " level " + Get(form, "level"));
				}

				return Get(form, "fbId") != string.Empty
					? JsonSerializer.Serialize(new { vouchers = _vouchers[device] })
					: JsonSerializer.Serialize(new { cnt = _vouchers[device].Count });
			}

			if (method == "POST" && path == "/json/fb-login")
			{
				return JsonSerializer.Serialize(new { ok = true });
			}

			return null;
		}
	}
}
