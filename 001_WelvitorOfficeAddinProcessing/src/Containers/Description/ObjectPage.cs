namespace Welvitor.OfficeAddin.Processing.Containers.Description
{
    /// <summary>
    /// The pair name "Page" is also used as the grouping element name in
    /// HyperlinkInformation.AddToXml.
    /// </summary>
    public class ObjectPage
    {
        #region Variables
        /// <summary>
        /// Reference to the page number value pair for the link
        /// </summary>
        private Pair _page = new Pair("Page");
        #endregion

        #region Properties
        /// <summary>
        /// Property to give access to the value pair of the page number
        /// </summary>
        public Pair Page
        {
            get { return _page; }
            // A replacing pair brings its own name, which then becomes the attribute or element
            // name.
            set { _page = value; }
        }
        #endregion
    }
}
