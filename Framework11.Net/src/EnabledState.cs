/// <summary>
/// Two-state option flag: Disabled is zero and Enabled is one.
/// </summary>
public enum EnabledState {
  Disabled,
  Enabled
}
