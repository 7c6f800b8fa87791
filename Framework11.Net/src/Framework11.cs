using System;

/// <summary>
/// The module class: the engine's factory, the one way a caller gets a converter. The converter
/// is owned by the caller, and its Dispose deletes the native object.
/// </summary>
public class Framework11 {
  public static IConverter CreateConverter(CPrintProviderType providerType) {
    IntPtr cPtr = Framework11PINVOKE.CreateConverter((int)providerType);
    IConverter ret = (cPtr == IntPtr.Zero) ? null : new IConverter(cPtr, true);
    return ret;
  }

}
