/// <summary>
/// Two values: Pdf is 0 and so the default, PdfA1b is 1.
/// </summary>
public enum PdfCompliance {
  Pdf,
  PdfA1b
}
