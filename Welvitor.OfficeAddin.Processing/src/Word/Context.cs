/*
 * Base for context objects: the constructor records a ContextType, and only this class can change
 * it afterwards.
 */
namespace Welvitor.OfficeAddin.Processing.Word
{
  public class Context : IContext
  {
    #region Constructor

    public Context (ContextType type)
    {
      Type = type;
    }

    #endregion

    #region Properties

    public ContextType Type { get; private set; }

    #endregion
  } // Context
} // Welvitor.OfficeAddin.Processing.Word
