/*
 * Lists the internal lifecycle states of a connection, from Initial at zero to Closed at nine.
 */
namespace BestHTTP {

	internal enum HTTPConnectionStates {
		Initial = 0,
		Processing = 1,
		Redirected = 2,
		Upgraded = 3,
		WaitForProtocolShutdown = 4,
		WaitForRecycle = 5,
		Free = 6,
		AbortRequested = 7,
		TimedOut = 8,
		Closed = 9
	}
}
