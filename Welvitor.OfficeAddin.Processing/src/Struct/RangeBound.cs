/*
 * Value type holding a rectangle as a position (X, Y) and a size (Height, Width), all as floats.
 */
namespace Welvitor.OfficeAddin.Processing.Struct
{
  public struct RangeBound
  {
    #region Properties

    public float X { get; set; }
    public float Y { get; set; }
    public float Height { get; set; }
    public float Width { get; set; }

    #endregion
  } // RangeBound
} // Welvitor.OfficeAddin.Processing.Struct
