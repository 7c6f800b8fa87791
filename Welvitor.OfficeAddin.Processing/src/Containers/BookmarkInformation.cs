/*
 * Holds one bookmark as a node in a tree, with a description, a destination, an optional parent
 * and child bookmarks, and writes the tree out as nested XML. AddToXml creates a "Bookmark"
 * element and adds the description attribute and the destination element. It then attaches the
 * element to the given parent and recurses into the children, so each child lands inside its
 * parent's element. CompareTo orders bookmarks of the same level by page ascending, then by Top
 * descending.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Welvitor.OfficeAddin.Processing.Containers.Description;
using Welvitor.OfficeAddin.Processing.Interfaces;
using Welvitor.OfficeAddin.Processing.Xml;

namespace Welvitor.OfficeAddin.Processing.Containers
{
  public class BookmarkInformation : ITarget, IContainer, IXmlData, IComparable<BookmarkInformation>
  {
    #region Variables

    private BookmarkInformation _parent;
    private readonly DestinationInformation _destinationInformation = new DestinationInformation ();
    private Pair _description = new Pair ("Description");
    /// <summary>
    /// Because AddChild inserts at index 0, the list holds children in reverse order of the
    /// AddChild calls.
    /// </summary>
    private readonly List<BookmarkInformation> _child = new List<BookmarkInformation> ();

    #endregion

    #region Constructor

    public BookmarkInformation ()
    {
      Level = 0;
    }

    #endregion

    #region Properties

    public int Level { get; set; }
    public string Name { get { return "Bookmark"; } }

    public Pair Description
    {
      get { return _description; }
      set { _description = value; }
    }

    public DestinationInformation Destination { get { return _destinationInformation; } }

    #endregion

    #region Functions

    public void AddToXml (XmlDocument xmlDocument, XmlElement parentNode)
    {
      XmlElement itemElement = xmlDocument.CreateElement (string.Empty, Name, string.Empty);
      XmlHelper.AddAttribute (xmlDocument, itemElement, Description);

      itemElement.AppendChild (_destinationInformation.ToXml (xmlDocument));

      parentNode.AppendChild (itemElement);

      // Children are written in list order, which is the reverse of the order they were added.
      foreach (BookmarkInformation child in _child)
        child.AddToXml (xmlDocument, itemElement);
    }

    public void SetParent (BookmarkInformation parentLevelItem)
    {
      _parent = parentLevelItem;
    }

    public void AddChild (BookmarkInformation childLevelItem)
    {
      // Inserting at the front reverses the call order: AddChild(A) then AddChild(B) gives [B, A],
      // so B's element is written first.
      _child.Insert (0, childLevelItem);
    }

    public bool HasParent ()
    {
      return _parent != null;
    }

    #endregion

    #region IComparable

    /// <summary>
    /// Page and Top values are objects read through Convert.ToInt32, so a null value counts as 0.
    /// Example: page 3 against page 5 returns -1. On the same page, Top 700 against Top 500 also
    /// returns -1, so the higher Top sorts first.
    /// </summary>
    public int CompareTo (BookmarkInformation other)
    {
      // Bookmarks from different levels are not ordered; sorting a mix of levels throws instead of
      // returning a result.
      if (Level != other.Level)
        throw new ArgumentException ("Comparable arguments must be from the same level.");

      if (Convert.ToInt32 (Destination.Page.Value) < Convert.ToInt32 (other.Destination.Page.Value))
        return -1;

      if (Convert.ToInt32 (Destination.Page.Value) > Convert.ToInt32 (other.Destination.Page.Value))
        return 1;

      if (Convert.ToInt32 (Destination.Top.Value) > Convert.ToInt32 (other.Destination.Top.Value))
        return -1;

      if (Convert.ToInt32 (Destination.Top.Value) < Convert.ToInt32 (other.Destination.Top.Value))
        return 1;

      return 0;
    }

    #endregion
  } // BookmarkInformation
} // Welvitor.OfficeAddin.Processing.Containers
