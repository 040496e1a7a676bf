/// <summary>
/// Lists the label alignment modes; Center is zero and therefore the default.
/// </summary>
public enum FLabelAlignment {
  Center = 0,
  Left = 1,
  Right = 2,
  Custom = 3
}
