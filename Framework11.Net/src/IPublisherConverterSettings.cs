/*
 * Wraps a native Publisher converter settings object that adds no members of its own. It keeps a
 * handle to the derived native object while the base class holds the upcast pointer, and Dispose
 * deletes the native object only when this wrapper owns it, then disposes the base.
 */
using System;
using System.Runtime.InteropServices;

public class IPublisherConverterSettings : IOfficeConverterSettings {
  private HandleRef swigCPtr;

  internal IPublisherConverterSettings(IntPtr cPtr, bool cMemoryOwn) : base(Framework11PINVOKE.IPublisherConverterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IPublisherConverterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IPublisherConverterSettings() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_IPublisherConverterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}
