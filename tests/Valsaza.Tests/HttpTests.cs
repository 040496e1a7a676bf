/*
 * Exercises the HTTP helper directly, against a Listener that echoes the path and body and against
 * a closed local port for the failure path.
 */
using System;
using Valsaza.Lib;
using Xunit;

namespace Valsaza.Tests
{
	public class HttpTests
	{
		[Fact]
		public void GetAndPostWithAFormBodyGiveTheAnswerAndStatus()
		{
			using (Listener server = new Listener((path, body) => "answer to " + path + " " + body))
			{
				HTTP get = new HTTP(server.Url + "scores", "GET");
				Assert.Equal("answer to /scores ", get.GetResponse());
				// A GET sends no body, so the echo ends after the path.
				Assert.Equal("OK", get.Status);

				HTTP post = new HTTP(server.Url + "log", "POST", "level=2&city=kisumu");
				Assert.Equal("answer to /log level=2&city=kisumu", post.GetResponse());
				Assert.Contains("POST /log level=2&city=kisumu", server.Requests);
			}
		}

		[Fact]
		public void ALowerCaseMethodThrowsAndAFailureGivesItsErrorText()
		{
			// Method names are case-sensitive: "get" is rejected by the constructor before any
			// request is made. A refused connection makes GetResponse return the error text and
			// leaves Status null.
			Exception e = Assert.Throws<Exception>(() => new HTTP("http://127.0.0.1:9/", "get"));
			Assert.Equal("Invalid Method Type", e.Message);

			HTTP failed = new HTTP("http://127.0.0.1:9/", "GET");
			Assert.Contains("refused", failed.GetResponse());
			Assert.Null(failed.Status);
		}
	}
}
