/*
 * Lets managed subclasses act as a native progress callback: the public constructor creates and
 * owns a native object, then registers delegates so that native calls to Do and UpdateUI reach
 * managed overrides. Reflection decides, for each method, whether a subclass overrides it, and
 * both the delegate setup and the managed entry points depend on that answer. After every native
 * call, an exception raised in managed code during the callback is rethrown here.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public class IProgressCallback : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal IProgressCallback(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IProgressCallback obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IProgressCallback() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          Framework11PINVOKE.delete_IProgressCallback(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public IProgressCallback() : this(Framework11PINVOKE.new_IProgressCallback(), true) {
    SwigDirectorConnect();
  }

  public virtual bool Do(uint arg0, uint arg1, uint arg2) {
    // When Do is overridden, an override that calls base.Do must run the native base
    // implementation through the explicit entry. The virtual entry would dispatch back into the
    // override and recurse.
    bool ret = (SwigDerivedClassHasMethod("Do", swigMethodTypes0)) ? Framework11PINVOKE.IProgressCallback_DoSwigExplicitIProgressCallback(swigCPtr, arg0, arg1, arg2) : Framework11PINVOKE.IProgressCallback_Do(swigCPtr, arg0, arg1, arg2);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool UpdateUI() {
    bool ret = (SwigDerivedClassHasMethod("UpdateUI", swigMethodTypes1)) ? Framework11PINVOKE.IProgressCallback_UpdateUISwigExplicitIProgressCallback(swigCPtr) : Framework11PINVOKE.IProgressCallback_UpdateUI(swigCPtr);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Delegates stay null for methods that are not overridden. Both are stored in fields so the
  /// garbage collector keeps them alive while native code may still call them.
  /// </summary>
  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod("Do", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateIProgressCallback_0(SwigDirectorDo);
    if (SwigDerivedClassHasMethod("UpdateUI", swigMethodTypes1))
      swigDelegate1 = new SwigDelegateIProgressCallback_1(SwigDirectorUpdateUI);
    Framework11PINVOKE.IProgressCallback_director_connect(swigCPtr, swigDelegate0, swigDelegate1);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    MethodInfo methodInfo = this.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, methodTypes, null);
    // For a plain IProgressCallback, the method found is declared by IProgressCallback itself,
    // which is not a subclass of itself, so the result is false.
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(IProgressCallback));
    return hasDerivedMethod;
  }

  private bool SwigDirectorDo(uint arg0, uint arg1, uint arg2) {
    return Do(arg0, arg1, arg2);
  }

  private bool SwigDirectorUpdateUI() {
    return UpdateUI();
  }

  private SwigDelegateIProgressCallback_0 swigDelegate0;
  private SwigDelegateIProgressCallback_1 swigDelegate1;

  private static Type[] swigMethodTypes0 = new Type[] { typeof(uint), typeof(uint), typeof(uint) };
  private static Type[] swigMethodTypes1 = new Type[] { };
  public delegate bool SwigDelegateIProgressCallback_0(uint arg0, uint arg1, uint arg2);
  public delegate bool SwigDelegateIProgressCallback_1();
}
