/// <summary>
/// Declares a layer whose Update call receives an integer depth.
/// </summary>
public interface FRenderableLayerInterface {
  void Update(int depth);
}
