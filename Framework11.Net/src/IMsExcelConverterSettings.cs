/*
 * Wraps a native Excel converter settings object so managed code can read and write three integer
 * options, each accessor forwarding straight to a native call on the held pointer. The constructor
 * hands an upcast pointer to the base class and keeps its own handle to the derived object.
 * Dispose deletes the native object only when this wrapper owns it, then lets the base class clear
 * its own handle.
 */
using System;
using System.Runtime.InteropServices;

public class IMsExcelConverterSettings : IOfficeConverterSettings {
  private HandleRef swigCPtr;

  internal IMsExcelConverterSettings(IntPtr cPtr, bool cMemoryOwn) : base(Framework11PINVOKE.IMsExcelConverterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IMsExcelConverterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IMsExcelConverterSettings() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is cleared before the delete, and the handle is zeroed. A later call, such
  /// as the finalizer after an explicit Dispose, then skips the native delete.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_IMsExcelConverterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public virtual int GetPrintSheets() {
    int ret = Framework11PINVOKE.IMsExcelConverterSettings_GetPrintSheets(swigCPtr);
    return ret;
  }

  public virtual void SetPrintSheets(int arg0) {
    Framework11PINVOKE.IMsExcelConverterSettings_SetPrintSheets(swigCPtr, arg0);
  }

  public virtual int GetOptimizePages() {
    int ret = Framework11PINVOKE.IMsExcelConverterSettings_GetOptimizePages(swigCPtr);
    return ret;
  }

  public virtual void SetOptimizePages(int arg0) {
    Framework11PINVOKE.IMsExcelConverterSettings_SetOptimizePages(swigCPtr, arg0);
  }

  public virtual int GetExcelLayout() {
    int ret = Framework11PINVOKE.IMsExcelConverterSettings_GetExcelLayout(swigCPtr);
    return ret;
  }

  public virtual void SetExcelLayout(int arg0) {
    Framework11PINVOKE.IMsExcelConverterSettings_SetExcelLayout(swigCPtr, arg0);
  }

}
