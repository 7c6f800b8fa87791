/*
 * Context fixed to ContextType.TextBox that also carries a page height set by the caller.
 */
namespace Welvitor.OfficeAddin.Processing.Word
{
  public class TextBoxContext : Context
  {
    #region Constructor

    public TextBoxContext () : base (ContextType.TextBox)
    {
    }

    #endregion

    #region Properties

    public float PageHeight { get; set; }

    #endregion
  } // TextBoxContext
} // Welvitor.OfficeAddin.Processing.Word
