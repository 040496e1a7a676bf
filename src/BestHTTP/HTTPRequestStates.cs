/*
 * Lists the states of a request; Initial is zero and therefore the default.
 */
namespace BestHTTP {

	public enum HTTPRequestStates {
		Initial = 0,
		Queued = 1,
		Processing = 2,
		Finished = 3,
		Error = 4,
		Aborted = 5,
		ConnectionTimedOut = 6,
		TimedOut = 7
	}
}
