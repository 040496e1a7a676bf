/*
 * Lists the protocols a request may serve; Unknown is zero and therefore the default.
 */
namespace BestHTTP {

	public enum SupportedProtocols {
		Unknown = 0,
		HTTP = 1,
		WebSocket = 2,
		ServerSentEvents = 3
	}
}
