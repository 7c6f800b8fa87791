/*
 * Wraps a native PowerPoint converter settings object, exposing a slide layout as enSlidesLayout
 * and a frame option as an integer. Each accessor forwards to a native call on the held pointer,
 * and disposal follows the same owned-only delete as the other settings wrappers.
 */
using System;
using System.Runtime.InteropServices;

public class IMsPowerPointConverterSettings : IOfficeConverterSettings {
  private HandleRef swigCPtr;

  internal IMsPowerPointConverterSettings(IntPtr cPtr, bool cMemoryOwn) : base(Framework11PINVOKE.IMsPowerPointConverterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IMsPowerPointConverterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IMsPowerPointConverterSettings() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_IMsPowerPointConverterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// The native int is cast without validation, so a value with no named enSlidesLayout member
  /// comes back as an unnamed enum value rather than an error.
  /// </summary>
  public virtual enSlidesLayout GetLayout() {
    enSlidesLayout ret = (enSlidesLayout)Framework11PINVOKE.IMsPowerPointConverterSettings_GetLayout(swigCPtr);
    return ret;
  }

  public virtual void SetLayout(enSlidesLayout newValue) {
    Framework11PINVOKE.IMsPowerPointConverterSettings_SetLayout(swigCPtr, (int)newValue);
  }

  public virtual int GetFrameSlides() {
    int ret = Framework11PINVOKE.IMsPowerPointConverterSettings_GetFrameSlides(swigCPtr);
    return ret;
  }

  public virtual void SetFrameSlides(int arg0) {
    Framework11PINVOKE.IMsPowerPointConverterSettings_SetFrameSlides(swigCPtr, arg0);
  }

}
