/*
 * Wraps one native converter behind a handle. Each public method passes that handle to a matching
 * Framework11PINVOKE entry and then rethrows any exception the native side left pending. Settings
 * hands out a non-owning settings wrapper. Dispose, which the finalizer also reaches, deletes the
 * native converter only when this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

public class IConverter : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal IConverter(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IConverter obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IConverter() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is cleared before the native delete, and the handle is zeroed after it. A
  /// second call, such as the finalizer's after an explicit Dispose, therefore deletes nothing.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwnBase) {
          swigCMemOwnBase = false;
          Framework11PINVOKE.delete_IConverter(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual IConverterSettings Settings() {
    IntPtr cPtr = Framework11PINVOKE.IConverter_Settings(swigCPtr);
    // The wrapper is created with ownership false, so disposing it clears its handle but never
    // deletes the native settings. A zero pointer from the native side yields null.
    IConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IConverterSettings(cPtr, false);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual TaskStatement Print() {
    TaskStatement ret = (TaskStatement)Framework11PINVOKE.IConverter_Print(swigCPtr);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int CreatorSetProgressCallback(IProgressCallback progressCalback) {
    int ret = Framework11PINVOKE.IConverter_CreatorSetProgressCallback(swigCPtr, IProgressCallback.getCPtr(progressCalback));
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void PreProcessDocument(String arg0) {
    Framework11PINVOKE.IConverter_PreProcessDocument(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

}
