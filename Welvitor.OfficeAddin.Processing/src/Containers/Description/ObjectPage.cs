/*
 * Root of the description hierarchy: holds one named "Page" pair whose value the derived types
 * read and write.
 */
using Welvitor.OfficeAddin.Processing.Containers.Description;

namespace Welvitor.OfficeAddin.Processing.Containers.Description
{
  public class ObjectPage
  {
    #region Variables

    private Pair _page = new Pair ("Page");

    #endregion

    #region Properties

    public Pair Page
    {
      get { return _page; }
      set { _page = value; }
    }

    #endregion
  } // ObjectPage
} // Welvitor.OfficeAddin.Processing.Containers.Description
