/*
 * A mutable value type holding a range's position and size.
 */
namespace Welvitor.OfficeAddin.Processing.Struct
{
    public struct RangeBound
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Height { get; set; }
        public float Width { get; set; }
    }
}
