/// <summary>
/// Three values numbered 0 to 2: NotAllowed, the default, LowResolution and HighResolution.
/// </summary>
public enum SecurityPrintingAllowed {
  NotAllowed,
  LowResolution,
  HighResolution
}
