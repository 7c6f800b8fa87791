/// <summary>
/// Three quality levels with the implicit values zero, one and two.
/// </summary>
public enum ConversionQuality {
  Screen,
  Print,
  Prepress
}
