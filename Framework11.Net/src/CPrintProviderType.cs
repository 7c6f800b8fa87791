/// <summary>
/// Picks the converter kind; Framework11.CreateConverter passes it to native code as its int value.
/// </summary>
public enum CPrintProviderType {
  Default,
  MsWord,
  MsExcel,
  MsPowerPoint,
  Outlook,
  Html,
  Image,
  Visio,
  Publisher
}
