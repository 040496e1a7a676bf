/*
 * Declares a protocol contract: a closed flag and a method that handles pending events.
 */
namespace BestHTTP {

	public interface IProtocol {
		bool IsClosed { get; }
		void HandleEvents();
	}
}
