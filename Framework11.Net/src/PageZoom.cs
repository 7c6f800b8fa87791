/// <summary>
/// Four values numbered 0 to 3: Default, FitPage, FitWidth and ActualSize.
/// </summary>
public enum PageZoom {
  Default,
  FitPage,
  FitWidth,
  ActualSize
}
