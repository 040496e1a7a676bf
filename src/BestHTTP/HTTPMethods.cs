/*
 * Lists the supported HTTP verbs, stored as a byte; Get is zero and therefore the default.
 */
namespace BestHTTP {

	public enum HTTPMethods : byte {
		Get = 0,
		Head = 1,
		Post = 2,
		Put = 3,
		Delete = 4,
		Patch = 5
	}
}
