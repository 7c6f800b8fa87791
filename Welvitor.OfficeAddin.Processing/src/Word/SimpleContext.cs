/*
 * Context fixed to ContextType.Body; it adds nothing beyond that type.
 */
namespace Welvitor.OfficeAddin.Processing.Word
{
  public class SimpleContext : Context
  {
    #region Constructor

    public SimpleContext () : base (ContextType.Body)
    {
    }

    #endregion
  } // SimpleContext
} // Welvitor.OfficeAddin.Processing.Word
