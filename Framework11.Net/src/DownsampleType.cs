/// <summary>
/// Downsampling methods, with None first so that its value is zero.
/// </summary>
public enum DownsampleType {
  None,
  Average,
  Bicubic
}
