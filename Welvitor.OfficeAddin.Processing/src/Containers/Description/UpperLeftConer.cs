using Welvitor.OfficeAddin.Processing.Containers.Description;

namespace Welvitor.OfficeAddin.Processing.Containers.Description
{
  /// <summary>
  /// Adds the left and top coordinates of an item on its page.
  /// </summary>
  public class UpperLeftConer : ObjectPage
  {
    #region Variables

    private Pair _left = new Pair ("Left");
    private Pair _top = new Pair ("Top");

    #endregion

    #region Constructor

    /// <summary>
    /// Copy constructor: clones each Pair, the page included, so the copy can change its values
    /// without touching the source object's pairs.
    /// </summary>
    protected UpperLeftConer (UpperLeftConer upperLeftConer)
    {
      Page = upperLeftConer.Page.Clone ();
      _left = upperLeftConer._left.Clone ();
      _top = upperLeftConer._top.Clone ();
    }

    protected UpperLeftConer () { }

    #endregion

    #region Properties

    public Pair Left
    {
      get { return _left; }
      set { _left = value; }
    }

    public Pair Top
    {
      get { return _top; }
      set { _top = value; }
    }

    #endregion
  } // UpperLeftConer
} // Welvitor.OfficeAddin.Processing.Containers.Description
