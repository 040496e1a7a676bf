/// <summary>
/// Declares a receiver that gets all current touches together in one array per call.
/// </summary>
public interface FMultiTouchableInterface {
  void HandleMultiTouch(FTouch[] touches);
}
