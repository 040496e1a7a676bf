/*
 * Runs an HttpListener on a random loopback port, with one background thread that serves requests
 * one at a time until Dispose stops it. Each request is logged as method, path and URL-decoded
 * body, then answered with the function's result for its path and raw body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Valsaza.Tests
{
	/// <summary>
	/// A server on loopback that records each request and answers it with the given function.
	/// </summary>
	public class Listener : IDisposable
	{
		public readonly List<string> Requests = new List<string>();
		public readonly string Url;
		private HttpListener _listener = new HttpListener();

		public Listener(Func<string, string, string> answer)
		{
			// Ports 20000 to 31999 are tried at random; a failed Start is swallowed for tries 0 to
			// 4, so a sixth failure throws out of the constructor.
			for (int tries = 0; !_listener.IsListening; tries++)
			{
				Url = "http://127.0.0.1:" + (20000 + new Random().Next(12000)) + "/";
				_listener = new HttpListener();
				_listener.Prefixes.Add(Url);
				try
				{
					_listener.Start();
				}
				catch (HttpListenerException) when (tries < 5)
				{
				}
			}
			new Thread(() =>
			{
				while (_listener.IsListening)
				{
					HttpListenerContext c;
					try
					{
						// Stop makes GetContext throw HttpListenerException, which ends the
						// thread.
						c = _listener.GetContext();
					}
					catch (HttpListenerException)
					{
						return;
					}
					string body = new StreamReader(c.Request.InputStream).ReadToEnd();
					string request = c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath + " " + WebUtility.UrlDecode(body);
					// Requests is filled on this thread while the test reads it from its own.
					lock (Requests)
					{
						Requests.Add(request);
					}
					byte[] bytes = Encoding.UTF8.GetBytes(answer(c.Request.Url.AbsolutePath, body));
					c.Response.OutputStream.Write(bytes, 0, bytes.Length);
					c.Response.Close();
				}
			}) { IsBackground = true }.Start();
		}

		public string Json
		{
			// Game's server URLs end in json/, so passing Json makes the game's requests arrive
			// under /json/.
			get { return Url + "json/"; }
		}

		public void Dispose()
		{
			_listener.Stop();
		}
	}
}
