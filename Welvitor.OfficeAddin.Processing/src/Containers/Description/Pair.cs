/*
 * A named value whose name is fixed at construction, while Value is a settable object.
 */
namespace Welvitor.OfficeAddin.Processing.Containers.Description
{
  public class Pair
  {
    #region Variables

    private readonly string _name;

    #endregion

    #region Constructor

    public Pair (string name)
    {
      _name = name;
    }

    public Pair (string name, object value)
    {
      _name = name;
      Value = value;
    }

    private Pair (Pair pair)
    {
      _name = pair._name;
      Value = pair.Value;
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Returns the name; HyperlinkInformation uses this to name its "Page" element.
    /// </summary>
    public override string ToString ()
    {
      return _name;
    }

    #endregion

    #region Functions

    /// <summary>
    /// Copies the name and the Value reference, so for a reference-type value both pairs point to
    /// the same object.
    /// </summary>
    public Pair Clone ()
    {
      return new Pair (this);
    }

    #endregion

    #region Properties

    public object Value { get; set; }

    #endregion
  } // Pair
} // Welvitor.OfficeAddin.Processing.Containers.Description
