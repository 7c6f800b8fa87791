/*
 * Adds a settings type that derives from IConverterSettings and has no members of its own. It
 * keeps a handle of its own for type-specific deletion.
 */
using System;
using System.Runtime.InteropServices;

public class IImageConverterSettings : IConverterSettings {
  private HandleRef swigCPtr;

  internal IImageConverterSettings(IntPtr cPtr, bool cMemoryOwn) : base(Framework11PINVOKE.IImageConverterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IImageConverterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImageConverterSettings() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is cleared before base.Dispose runs, so the base skips its own delete.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_IImageConverterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}
