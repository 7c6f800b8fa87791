/// <summary>
/// Three values numbered 0 to 2: PageOnly, the default, Bookmarks and Thumbnails.
/// </summary>
public enum PageView {
  PageOnly,
  Bookmarks,
  Thumbnails
}
