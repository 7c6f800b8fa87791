/*
 * Describes where a link or bookmark points: the page and upper-left corner from the base type,
 * plus a zoom action and a bookmark name id. The zoom action starts as "Current". ToXml builds a
 * "Destination" element but leaves attaching it to the caller. Clone goes through the private copy
 * constructor, which clones every pair so the copy can change without affecting the source.
 */
using System.Xml;

using Welvitor.OfficeAddin.Processing.Containers.Description;
using Welvitor.OfficeAddin.Processing.Interfaces;
using Welvitor.OfficeAddin.Processing.Xml;

namespace Welvitor.OfficeAddin.Processing.Containers
{
  public class DestinationInformation : UpperLeftConer, IContainer
  {
    #region Variables

    private Pair _zoomAction = new Pair ("ZoomAction");

    #endregion

    #region Constructor

    public DestinationInformation ()
    {
      ZoomAction.Value = "Current";
    }

    private DestinationInformation (DestinationInformation destinationInformation) : base (destinationInformation)
    {
      _zoomAction = destinationInformation._zoomAction.Clone ();
      // A string reference can be shared because strings are immutable.
      BookmarkNameId = destinationInformation.BookmarkNameId;
    }

    #endregion
    
    #region Properties

    public string BookmarkNameId { get; set; }

    public Pair ZoomAction
    {
      get { return _zoomAction; }
      set { _zoomAction = value; }
    }

    public string Name { get { return "Destination"; } }

    #endregion

    #region Functions

    /// <summary>
    /// Writes Page, Left, Top and ZoomAction as attributes; BookmarkNameId is not among them.
    /// </summary>
    public XmlElement ToXml (XmlDocument xmlDocument)
    {
      XmlElement itemElement = xmlDocument.CreateElement (string.Empty, Name, string.Empty);
      XmlHelper.AddAttribute (xmlDocument, itemElement, Page);
      XmlHelper.AddAttribute (xmlDocument, itemElement, Left);
      XmlHelper.AddAttribute (xmlDocument, itemElement, Top);
      XmlHelper.AddAttribute (xmlDocument, itemElement, ZoomAction);

      return itemElement;
    }

    public DestinationInformation Clone ()
    {
      return new DestinationInformation (this);
    }

    #endregion
  } // DestinationInformation
} // Welvitor.OfficeAddin.Processing.Containers
