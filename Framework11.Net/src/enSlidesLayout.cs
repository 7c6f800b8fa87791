/// <summary>
/// Three values numbered 0 to 2: Slides, the default, Notes and Handouts.
/// </summary>
public enum enSlidesLayout {
  Slides,
  Notes,
  Handouts
}
