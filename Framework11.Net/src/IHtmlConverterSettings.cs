/*
 * Adds a header and a footer string to the office settings. The constructor and Dispose chain
 * through IOfficeConverterSettings to IConverterSettings, with each level holding its own handle.
 */
using System;
using System.Runtime.InteropServices;

public class IHtmlConverterSettings : IOfficeConverterSettings {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base is given the pointer returned by IHtmlConverterSettings_SWIGUpcast, while this class
  /// keeps the pointer it was given.
  /// </summary>
  internal IHtmlConverterSettings(IntPtr cPtr, bool cMemoryOwn) : base(Framework11PINVOKE.IHtmlConverterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IHtmlConverterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IHtmlConverterSettings() {
    Dispose();
  }

  /// <summary>
  /// Only this level deletes an owned object. It clears the shared swigCMemOwn first, so the two
  /// base Dispose calls that follow only zero their handles.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_IHtmlConverterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public virtual string GetHeader() {
    string ret = Framework11PINVOKE.IHtmlConverterSettings_GetHeader(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Like the String setters of the base class, this one throws any pending exception after the
  /// native call.
  /// </summary>
  public virtual void SetHeader(String arg0) {
    Framework11PINVOKE.IHtmlConverterSettings_SetHeader(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetFooter() {
    string ret = Framework11PINVOKE.IHtmlConverterSettings_GetFooter(swigCPtr);
    return ret;
  }

  public virtual void SetFooter(String arg0) {
    Framework11PINVOKE.IHtmlConverterSettings_SetFooter(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }
}
