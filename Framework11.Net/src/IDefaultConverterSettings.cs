/*
 * Adds a settings type that derives from IConverterSettings and has no members of its own. It
 * keeps its own handle, and its Dispose deletes through the type-specific native entry before
 * handing off to the base.
 */
using System;
using System.Runtime.InteropServices;

public class IDefaultConverterSettings : IConverterSettings {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the pointer produced by IDefaultConverterSettings_SWIGUpcast, while this
  /// class keeps the pointer it was given.
  /// </summary>
  internal IDefaultConverterSettings(IntPtr cPtr, bool cMemoryOwn) : base(Framework11PINVOKE.IDefaultConverterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IDefaultConverterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IDefaultConverterSettings() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_IDefaultConverterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}
