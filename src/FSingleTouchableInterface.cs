/// <summary>
/// Declares one handler per touch phase plus a priority; only the began handler returns a bool.
/// </summary>
public interface FSingleTouchableInterface {
  bool HandleSingleTouchBegan(FTouch touch);
  void HandleSingleTouchMoved(FTouch touch);
  void HandleSingleTouchEnded(FTouch touch);
  void HandleSingleTouchCanceled(FTouch touch);
  int touchPriority { get; }
}
