/// <summary>
/// Four values numbered 0 to 3, from NotAllowed, the default, to AnyExceptExtractPages.
/// </summary>
public enum SecurityChangingAllowed {
  NotAllowed,
  FillFormsAndSign,
  CommentFillFormsAndSign,
  AnyExceptExtractPages
}
