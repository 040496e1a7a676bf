/*
 * Declares the callback signatures for an event source: errors with a text message, received
 * messages, and general notifications that carry only the source.
 */
namespace BestHTTP.ServerSentEvents {

	public delegate void OnErrorDelegate(EventSource eventSource, string error);

	public delegate void OnEventDelegate(EventSource eventSource, Message message);

	public delegate void OnGeneralEventDelegate(EventSource eventSource);

	public delegate void OnMessageDelegate(EventSource eventSource, Message message);
}
