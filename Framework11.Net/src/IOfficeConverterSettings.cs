/*
 * Adds the link, bookmark and external-call flags to the base settings. These bool values are
 * marshalled directly, without any pending-exception checks.
 */
using System;
using System.Runtime.InteropServices;

public class IOfficeConverterSettings : IConverterSettings {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the pointer returned by IOfficeConverterSettings_SWIGUpcast, and this class
  /// stores the pointer it was given for its own calls.
  /// </summary>
  internal IOfficeConverterSettings(IntPtr cPtr, bool cMemoryOwn) : base(Framework11PINVOKE.IOfficeConverterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IOfficeConverterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IOfficeConverterSettings() {
    Dispose();
  }

  /// <summary>
  /// When this is the most-derived type and owns the object, it deletes through
  /// delete_IOfficeConverterSettings and clears swigCMemOwn. The base then zeroes its handle
  /// without a second delete.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_IOfficeConverterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Each flag is a plain bool getter and setter pair with no conversion in between.
  /// </summary>
  public virtual bool GetLinks() {
    bool ret = Framework11PINVOKE.IOfficeConverterSettings_GetLinks(swigCPtr);
    return ret;
  }

  public virtual void SetLinks(bool arg0) {
    Framework11PINVOKE.IOfficeConverterSettings_SetLinks(swigCPtr, arg0);
  }

  public virtual bool GetBookmarks() {
    bool ret = Framework11PINVOKE.IOfficeConverterSettings_GetBookmarks(swigCPtr);
    return ret;
  }

  public virtual void SetBookmarks(bool arg0) {
    Framework11PINVOKE.IOfficeConverterSettings_SetBookmarks(swigCPtr, arg0);
  }

  public virtual bool GetExternalCall() {
    bool ret = Framework11PINVOKE.IOfficeConverterSettings_GetExternalCall(swigCPtr);
    return ret;
  }

  public virtual void SetExternalCall(bool arg0) {
    Framework11PINVOKE.IOfficeConverterSettings_SetExternalCall(swigCPtr, arg0);
  }

}
