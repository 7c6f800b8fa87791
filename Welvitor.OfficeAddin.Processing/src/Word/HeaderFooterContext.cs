/*
 * Context for header and footer processing. Besides the page height, the start and end page
 * numbers and the header/footer type, it records for each WdHeaderFooterIndex whether a header
 * exists and whether a footer exists. The setters keep one entry per key, adding it or overwriting
 * it. The queries return false for any key never set, so callers need not set every index first.
 */
using System.Collections.Generic;

using NetOffice.WordApi.Enums;

namespace Welvitor.OfficeAddin.Processing.Word
{
  public class HeaderFooterContext : Context
  {
    #region Variables

    private Dictionary<WdHeaderFooterIndex, bool> _isHeaderExist = new Dictionary<WdHeaderFooterIndex, bool> ();
    private Dictionary<WdHeaderFooterIndex, bool> _isFooterExist = new Dictionary<WdHeaderFooterIndex, bool> ();

    #endregion

    #region Constructor

    public HeaderFooterContext () : base (ContextType.HeaderFooter)
    {
    }

    #endregion

    #region Properties

    public float PageHeight { get; set; }
    public object StartPageNumber { get; set; }
    public object EndPageNumber { get; set; }
    public WdHeaderFooterIndex HeaderFooterType { get; set; }

    #endregion

    #region Functions

    public void SetHeaderState (WdHeaderFooterIndex key, bool value)
    {
      // Updates the entry when the key exists, because calling Add with an existing key would
      // throw.
      if (_isHeaderExist.ContainsKey (key))
      {
        _isHeaderExist[key] = value;
        return;
      }

      _isHeaderExist.Add (key, value);
    }

    public bool IsHeaderExist (WdHeaderFooterIndex key)
    {
      // Checking ContainsKey first makes an unknown key read as false instead of throwing
      // KeyNotFoundException.
      return _isHeaderExist.ContainsKey (key) && _isHeaderExist[key];
    }

    public void SetFooterState (WdHeaderFooterIndex key, bool value)
    {
      if (_isFooterExist.ContainsKey (key))
      {
        _isFooterExist[key] = value;
        return;
      }

      _isFooterExist.Add (key, value);
    }

    public bool IsFooterExist (WdHeaderFooterIndex key)
    {
      return _isFooterExist.ContainsKey (key) && _isFooterExist[key];
    }

    #endregion
  } // HeaderFooterContext
} // Welvitor.OfficeAddin.Processing.Word
