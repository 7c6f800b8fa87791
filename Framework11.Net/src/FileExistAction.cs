/// <summary>
/// What to do if the output file exists: Overwrite is zero and Fail is one.
/// </summary>
public enum FileExistAction {
  Overwrite,
  Fail
}
