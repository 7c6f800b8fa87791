/*
 * Wraps a native Outlook converter settings object that adds no members of its own. It keeps a
 * handle to the derived native object while the base class holds the upcast pointer, and Dispose
 * deletes the native object only when this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

public class IOutlookConverterSettings : IOfficeConverterSettings {
  private HandleRef swigCPtr;

  internal IOutlookConverterSettings(IntPtr cPtr, bool cMemoryOwn) : base(Framework11PINVOKE.IOutlookConverterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IOutlookConverterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IOutlookConverterSettings() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_IOutlookConverterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}
