/*
 * Wraps a native Visio converter settings object with no members of its own, deriving directly
 * from IConverterSettings rather than the office base. Dispose deletes the native object only when
 * this wrapper owns it, then disposes the base.
 */
using System;
using System.Runtime.InteropServices;

public class IVisioConverterSettings : IConverterSettings {
  private HandleRef swigCPtr;

  internal IVisioConverterSettings(IntPtr cPtr, bool cMemoryOwn) : base(Framework11PINVOKE.IVisioConverterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IVisioConverterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IVisioConverterSettings() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_IVisioConverterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}
