/*
 * Enumerates the authentication schemes; Unknown is zero and therefore the default value.
 */
namespace BestHTTP.Authentication {

	public enum AuthenticationTypes {
		Unknown = 0,
		Basic = 1,
		Digest = 2
	}
}
