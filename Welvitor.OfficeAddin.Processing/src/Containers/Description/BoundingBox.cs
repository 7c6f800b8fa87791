/*
 * Extends the page and upper-left-corner description with Right and Bottom pairs to describe a
 * rectangle. Both constructors are protected, so only derived types can create one.
 */
using Welvitor.OfficeAddin.Processing.Containers.Description;

namespace Welvitor.OfficeAddin.Processing.Containers.Description
{
  public class BoundingBox : UpperLeftConer
  {
    #region Variables

    private Pair _bottom = new Pair ("Bottom");
    private Pair _right = new Pair ("Right");

    #endregion

    #region Constructor

    /// <summary>
    /// The base copy constructor clones the page, left and top pairs, and this one clones its own
    /// two pairs, so the copy never shares a Pair with the source.
    /// </summary>
    protected BoundingBox (BoundingBox boundingBox) : base (boundingBox)
    {
      _bottom = boundingBox._bottom.Clone ();
      _right = boundingBox._right.Clone ();
    }

    protected BoundingBox () { }

    #endregion

    #region Properties

    public Pair Right
    {
      get { return _right; }
      set { _right = value; }
    }

    public Pair Bottom
    {
      get { return _bottom; }
      set { _bottom = value; }
    }

    #endregion
  } // BoundingBox
} // Welvitor.OfficeAddin.Processing.Containers.Description
