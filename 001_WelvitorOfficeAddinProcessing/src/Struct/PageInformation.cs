/*
 * A mutable value type holding page height and width, header and footer distances, and left and
 * top margins as floats.
 */
namespace Welvitor.OfficeAddin.Processing.Struct
{
    public struct PageInformation
    {
        public float Height { get; set; }
        public float Width { get; set; }
        public float HeaderDistance { get; set; }
        public float FooterDistance { get; set; }
        public float LeftMargin { get; set; }
        public float TopMargin { get; set; }
    }
}
