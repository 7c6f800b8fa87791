/// <summary>
/// Downsample resolutions whose integer values equal the dots per inch they name.
/// </summary>
public enum DownsampleDPI {
  DPI_72 = 72,
  DPI_150 = 150,
  DPI_300 = 300,
  DPI_600 = 600
}
