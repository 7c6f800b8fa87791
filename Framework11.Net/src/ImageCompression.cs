/// <summary>
/// Three values numbered 0 to 2: None, the default, Zip and Jpeg.
/// </summary>
public enum ImageCompression {
  None,
  Zip,
  Jpeg
}
