/// <summary>
/// Font embedding levels: None is zero, Subset is one and Full is two.
/// </summary>
public enum FontEmbedding {
  None,
  Subset,
  Full
}
