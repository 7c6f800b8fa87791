/// <summary>
/// Nine values numbered 0 to 8, with Unknown as 0 and so the default.
/// </summary>
public enum SourceDocumentType {
  Unknown,
  Word,
  Excel,
  PowerPoint,
  Outlook,
  Html,
  Image,
  Visio,
  Publisher
}
