/// <summary>
/// What to do when embedding fails: Continue is zero and Cancel is one.
/// </summary>
public enum EmbeddingErrorAction {
  Continue,
  Cancel
}
