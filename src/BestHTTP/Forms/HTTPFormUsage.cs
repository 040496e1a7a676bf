/*
 * Lists the ways request form data may be encoded; Automatic is zero and therefore the default.
 */
namespace BestHTTP.Forms {

	public enum HTTPFormUsage {
		Automatic = 0,
		UrlEncoded = 1,
		Multipart = 2,
		Unity = 3
	}
}
