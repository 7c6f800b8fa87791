namespace Welvitor.OfficeAddin.Processing.Containers.Description
{
    /// <summary>
    /// Adds Right and Bottom to the inherited Page, Left and Top, giving the rectangle of a link.
    /// </summary>
    public class BoundingBox : UpperLeftConer
    {
        /// <summary>
        /// The pairs are cloned so that a copy and its source never share a value holder.
        /// </summary>
        protected BoundingBox(BoundingBox boundingBox) : base(boundingBox)
        {
            _bottom = boundingBox._bottom.Clone();
            _right = boundingBox._right.Clone();
        }

        /// <summary>
        /// The constructors are protected, so a box exists only as part of a subclass.
        /// </summary>
        protected BoundingBox()
        {
        }

        #region Variables

        /// <summary>
        /// Reference to the bottom value pair for the link
        /// </summary>
        private Pair _bottom = new Pair("Bottom");

        /// <summary>
        /// Reference to the right value pair for the link
        /// </summary>
        private Pair _right = new Pair("Right");

        #endregion

        #region Properties
        public Pair Right
        {
            get { return _right; }
            set { _right = value; }
        }

        public Pair Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }
        #endregion
    }
}
