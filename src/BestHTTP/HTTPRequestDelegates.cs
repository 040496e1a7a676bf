/*
 * Declares the callback signatures a request uses for redirects, progress reports and completion.
 */
namespace BestHTTP {

	/// <summary>
	/// Returns a bool, so the handler answers with a decision about the given redirect target.
	/// </summary>
	public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, System.Uri redirectUri);

	/// <summary>
	/// Download progress is reported with int counts, while upload progress uses long.
	/// </summary>
	public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);

	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

	public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);
}
