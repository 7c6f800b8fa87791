/// <summary>
/// Two values: Portrait is 0 and so the default, Landscape is 1.
/// </summary>
public enum PageOrientation {
  Portrait,
  Landscape
}
