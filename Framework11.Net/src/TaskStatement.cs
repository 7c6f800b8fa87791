/// <summary>
/// Three values numbered 0 to 2; Success is 0, so an unset value reads Success.
/// </summary>
public enum TaskStatement {
  Success,
  Failure,
  Cancel
}
