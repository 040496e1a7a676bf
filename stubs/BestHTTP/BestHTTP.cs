// Stand-in for the BestHTTP library: sends a request's form over HTTP and hands the answer to
// the request's callback.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

namespace BestHTTP
{
	public class HTTPRequest
	{
		internal Uri uri;
		internal HTTPMethods method;
		internal OnRequestFinishedDelegate callback;
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, bool disableCache, OnRequestFinishedDelegate callback)
		{
			this.uri = uri;
			method = methodType;
			this.callback = callback;
		}

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public override string ToString()
		{
			return method.ToString().ToUpperInvariant() + " " + uri;
		}
	}

	public class HTTPResponse
	{
		internal int statusCode;

		public string DataAsText { get; internal set; }

		public override string ToString()
		{
			return statusCode + " " + DataAsText;
		}
	}

	public static class HTTPManager
	{
		private static HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		/// <summary>
		/// Sends the request, its fields as a url-encoded form, and calls its callback with the
		/// response, or with null when the server can't be reached. An exception thrown by the
		/// callback is logged.
		/// </summary>
		public static void SendRequest(HTTPRequest request)
		{
			HTTPResponse response = null;
			try
			{
				HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(request.method.ToString().ToUpperInvariant()), request.uri);
				if (request.fields.Count > 0)
				{
					message.Content = new FormUrlEncodedContent(request.fields);
				}

				using (HttpResponseMessage answer = _client.Send(message))
				{
					response = new HTTPResponse
					{
						statusCode = (int)answer.StatusCode,
						DataAsText = answer.Content.ReadAsStringAsync().Result
					};
				}
			}
			catch (Exception e)
			{
				Debug.Log("Request to " + request.uri + " failed: " + e.Message);
			}

			try
			{
				request.callback(request, response);
			}
			catch (Exception e)
			{
				Debug.Log("Exception in request callback: " + e.Message);
			}
		}
	}
}

namespace BestHTTP.ServerSentEvents
{
	public class EventSource
	{
	}

	public class Message
	{
	}
}
