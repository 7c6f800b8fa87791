namespace Welvitor.OfficeAddin.Processing.Containers.Description
{
    /// <summary>
    /// Adds Left and Top to the inherited Page.
    /// </summary>
    public class UpperLeftConer : ObjectPage
    {
        /// <summary>
        /// Page is cloned here too, so the copy keeps the page of its source.
        /// </summary>
        protected UpperLeftConer(UpperLeftConer upperLeftConer)
        {
            // Cloned so that copies never share these pairs.
            Page = upperLeftConer.Page.Clone();
            _left = upperLeftConer._left.Clone();
            _top = upperLeftConer._top.Clone();
        }

        protected UpperLeftConer()
        {
        }

        #region Variables

        /// <summary>
        /// Reference to the left value pair for the link
        /// </summary>
        private Pair _left = new Pair("Left");

        /// <summary>
        /// Reference to the top value pair for the link
        /// </summary>
        private Pair _top = new Pair("Top");
        #endregion

        #region Properties
        public Pair Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public Pair Top
        {
            get { return _top; }
            set { _top = value; }
        }
        #endregion
    }
}
