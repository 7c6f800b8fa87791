/*
 * Wraps a native progress record of three integers: a current position and lower and upper bounds.
 * Each property reads or writes native memory on every access, so nothing is cached in managed
 * code. The public constructor creates and owns a new native record, while the internal one wraps
 * an existing pointer and owns it only when told to.
 */
using System;
using System.Runtime.InteropServices;

public class ProgressData : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ProgressData(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ProgressData obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ProgressData() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_ProgressData(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Nothing ties currentPosition to the range between lowerBound and upperBound; any int is stored
  /// as given.
  /// </summary>
  public int currentPosition {
    set {
      Framework11PINVOKE.ProgressData_currentPosition_set(swigCPtr, value);
    } 
    get {
      int ret = Framework11PINVOKE.ProgressData_currentPosition_get(swigCPtr);
      return ret;
    } 
  }

  public int lowerBound {
    set {
      Framework11PINVOKE.ProgressData_lowerBound_set(swigCPtr, value);
    } 
    get {
      int ret = Framework11PINVOKE.ProgressData_lowerBound_get(swigCPtr);
      return ret;
    } 
  }

  public int upperBound {
    set {
      Framework11PINVOKE.ProgressData_upperBound_set(swigCPtr, value);
    } 
    get {
      int ret = Framework11PINVOKE.ProgressData_upperBound_get(swigCPtr);
      return ret;
    } 
  }

  public ProgressData() : this(Framework11PINVOKE.new_ProgressData(), true) {
  }

}
