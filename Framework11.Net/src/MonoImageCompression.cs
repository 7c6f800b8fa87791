/// <summary>
/// Three values numbered 0 to 2: None, the default, Zip and CCITTGroup4.
/// </summary>
public enum MonoImageCompression {
  None,
  Zip,
  CCITTGroup4
}
