/*
 * Describes one hyperlink region on a page, with its rectangle, anchor color, description and
 * target, and writes it into an XML document grouped by page. AddToXml builds a "Hyperlink"
 * element holding either the full destination or only the URL. It then places the element under
 * the page element whose value matches, creating that page element if none exists. Clone
 * deep-copies every pair and the destination through the private copy constructor.
 */
using System;
using System.IO;
using System.Xml;

using Welvitor.OfficeAddin.Processing.Containers.Description;
using Welvitor.OfficeAddin.Processing.Enum;
using Welvitor.OfficeAddin.Processing.Interfaces;
using Welvitor.OfficeAddin.Processing.Xml;

namespace Welvitor.OfficeAddin.Processing.Containers
{
  public class HyperlinkInformation : BoundingBox, ITarget, IXmlData, IContainer
  {
    #region Variables

    private readonly DestinationInformation _destinationInformation = new DestinationInformation ();
    private Pair _address = new Pair ("URL");
    private Pair _colorAnchor = new Pair ("AnchorColorref");

    private Pair _description = new Pair ("Description");

    #endregion

    #region Constructor

    public HyperlinkInformation ()
    {
      IsBookmarkTarget = false;

      NoteType = NoteType.None;

      ColorAnchor.Value = uint.MaxValue;
    }

    /// <summary>
    /// Assigning the readonly destination field here is allowed because this is a constructor; the
    /// clone replaces the instance made by the field initializer.
    /// </summary>
    private HyperlinkInformation (HyperlinkInformation hyperlinkInformation) : base (hyperlinkInformation)
    {
      _address = hyperlinkInformation._address.Clone ();
      _colorAnchor = hyperlinkInformation._colorAnchor.Clone ();
      _description = hyperlinkInformation._description.Clone ();
      IsBookmarkTarget = hyperlinkInformation.IsBookmarkTarget;
      NoteType = hyperlinkInformation.NoteType;
      _destinationInformation = hyperlinkInformation._destinationInformation.Clone ();
    }

    #endregion

    #region Properties

    public bool IsBookmarkTarget { get; set; }
    public NoteType NoteType { get; set; }

    public Pair Address
    {
      get { return _address; }
      set { _address = value; }
    }

    public Pair ColorAnchor
    {
      get { return _colorAnchor; }
      set { _colorAnchor = value; }
    }

    public string Name { get { return "Hyperlink"; } }

    public Pair Description
    {
      get { return _description; }
      set { _description = value; }
    }

    public DestinationInformation Destination { get { return _destinationInformation; } }

    #endregion

    #region Functions

    public XmlElement AddToXml (XmlDocument xmlDocument, XmlElement parentNode)
    {
      XmlElement itemElement = xmlDocument.CreateElement (string.Empty, Name, string.Empty);

      XmlHelper.AddAttribute (xmlDocument, itemElement, Description);
      XmlHelper.AddAttribute (xmlDocument, itemElement, Left);
      XmlHelper.AddAttribute (xmlDocument, itemElement, Top);
      XmlHelper.AddAttribute (xmlDocument, itemElement, Right);
      XmlHelper.AddAttribute (xmlDocument, itemElement, Bottom);
      XmlHelper.AddAttribute (xmlDocument, itemElement, ColorAnchor);

      // A bookmark target gets the full destination element with page, position and zoom. Any
      // other target gets a bare "Destination" element that carries only the URL attribute.
      if (IsBookmarkTarget)
        itemElement.AppendChild (_destinationInformation.ToXml (xmlDocument));
      else
      {
        XmlElement destinationElement = xmlDocument.CreateElement (string.Empty, _destinationInformation.Name, string.Empty);
        XmlHelper.AddAttribute (xmlDocument, destinationElement, Address);

        itemElement.AppendChild (destinationElement);
      }

      // The query is evaluated from the document node, so it only finds page elements under
      // Root/Pages. For example, Page.Value 4 gives "Root/Pages/Page[@Value='4']".
      string xPath = "Root/Pages/Page[@Value='" + Page.Value + "']";
      XmlNodeList pageList = xmlDocument.SelectNodes (xPath);

      if (pageList != null)
        switch (pageList.Count)
        {
          // A new page element is created only when no match exists. Later hyperlinks for the same
          // page find it only if parentNode is the Root/Pages element already attached to the
          // document.
          case 0:
            // Page.ToString() returns "Page", so the new element's name matches the last step of
            // the XPath query.
            XmlElement pageElement = xmlDocument.CreateElement (string.Empty, Page.ToString (), string.Empty);
            XmlHelper.AddAttribute (xmlDocument, pageElement, new Pair ("Value", Page.Value));

            pageElement.AppendChild (itemElement);

            parentNode.AppendChild (pageElement);
            break;
          case 1:
            pageList.Item (0).AppendChild (itemElement);
            break;
          // Two or more page elements with the same value mean the document is already
          // inconsistent, so it throws InvalidDataException.
          default:
            throw new InvalidDataException ();
        }

      // Returns the hyperlink element itself, not the page element that contains it.
      return itemElement;
    }

    public HyperlinkInformation Clone ()
    {
      return new HyperlinkInformation (this);
    }

    #endregion
  } // HyperlinkInformation
} // Welvitor.OfficeAddin.Processing.Containers
