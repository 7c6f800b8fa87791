/*
 * Narrows a general IConverterSettings wrapper to a specific settings wrapper by asking native
 * code for the matching pointer. A zero pointer comes back as null, so callers test for null to
 * learn which kind of settings they hold. Every result is created with ownership false, so
 * disposing it never deletes the native object. That object stays owned by the wrapper passed in
 * and must outlive the result. The cast methods are all static and need no caster instance.
 */
using System;
using System.Runtime.InteropServices;

public class SWIG_ConverterSettingsCaster : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SWIG_ConverterSettingsCaster(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SWIG_ConverterSettingsCaster obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SWIG_ConverterSettingsCaster() {
    Dispose();
  }

  /// <summary>
  /// Unlike the settings wrappers, this class has no base to dispose. The lock and the zeroed
  /// handle keep a repeated call from deleting twice.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_SWIG_ConverterSettingsCaster(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public static IImageConverterSettings CastImage(IConverterSettings converterSettigs) {
    // getCPtr turns a null argument into a zero pointer, so a null input reaches native code as a
    // zero pointer rather than throwing in managed code.
    IntPtr cPtr = Framework11PINVOKE.SWIG_ConverterSettingsCaster_CastImage(IConverterSettings.getCPtr(converterSettigs));
    // A non-zero pointer becomes a non-owning wrapper, and each call builds a separate managed
    // wrapper, even for the same input.
    IImageConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IImageConverterSettings(cPtr, false);
    return ret;
  }

  public static IMsWordConverterSettings CastWord(IConverterSettings converterSettigs) {
    IntPtr cPtr = Framework11PINVOKE.SWIG_ConverterSettingsCaster_CastWord(IConverterSettings.getCPtr(converterSettigs));
    IMsWordConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IMsWordConverterSettings(cPtr, false);
    return ret;
  }

  public static IMsExcelConverterSettings CastExcel(IConverterSettings converterSettigs) {
    IntPtr cPtr = Framework11PINVOKE.SWIG_ConverterSettingsCaster_CastExcel(IConverterSettings.getCPtr(converterSettigs));
    IMsExcelConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IMsExcelConverterSettings(cPtr, false);
    return ret;
  }

  public static IMsPowerPointConverterSettings CastPowerPoint(IConverterSettings converterSettigs) {
    IntPtr cPtr = Framework11PINVOKE.SWIG_ConverterSettingsCaster_CastPowerPoint(IConverterSettings.getCPtr(converterSettigs));
    IMsPowerPointConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IMsPowerPointConverterSettings(cPtr, false);
    return ret;
  }

  public static IOutlookConverterSettings CastOutlook(IConverterSettings converterSettigs) {
    IntPtr cPtr = Framework11PINVOKE.SWIG_ConverterSettingsCaster_CastOutlook(IConverterSettings.getCPtr(converterSettigs));
    IOutlookConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IOutlookConverterSettings(cPtr, false);
    return ret;
  }

  public static IHtmlConverterSettings CastHtml(IConverterSettings converterSettigs) {
    IntPtr cPtr = Framework11PINVOKE.SWIG_ConverterSettingsCaster_CastHtml(IConverterSettings.getCPtr(converterSettigs));
    IHtmlConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IHtmlConverterSettings(cPtr, false);
    return ret;
  }

  public static IDefaultConverterSettings CastDefault(IConverterSettings converterSettigs) {
    IntPtr cPtr = Framework11PINVOKE.SWIG_ConverterSettingsCaster_CastDefault(IConverterSettings.getCPtr(converterSettigs));
    IDefaultConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IDefaultConverterSettings(cPtr, false);
    return ret;
  }

  public static IVisioConverterSettings CastVisio(IConverterSettings converterSettigs) {
    IntPtr cPtr = Framework11PINVOKE.SWIG_ConverterSettingsCaster_CastVisio(IConverterSettings.getCPtr(converterSettigs));
    // IVisioConverterSettings derives from IConverterSettings rather than
    // IOfficeConverterSettings, so this result cannot be used where an IOfficeConverterSettings is
    // expected.
    IVisioConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IVisioConverterSettings(cPtr, false);
    return ret;
  }

  public static IPublisherConverterSettings CastPublisher(IConverterSettings converterSettigs) {
    IntPtr cPtr = Framework11PINVOKE.SWIG_ConverterSettingsCaster_CastPublisher(IConverterSettings.getCPtr(converterSettigs));
    IPublisherConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IPublisherConverterSettings(cPtr, false);
    return ret;
  }

  /// <summary>
  /// IOfficeConverterSettings is the managed base of the Word, Excel, PowerPoint, Outlook and
  /// Publisher wrappers, so this result exposes only the members of that base.
  /// </summary>
  public static IOfficeConverterSettings CastOffice(IConverterSettings converterSettigs) {
    IntPtr cPtr = Framework11PINVOKE.SWIG_ConverterSettingsCaster_CastOffice(IConverterSettings.getCPtr(converterSettigs));
    IOfficeConverterSettings ret = (cPtr == IntPtr.Zero) ? null : new IOfficeConverterSettings(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Creates and owns a native caster object. The static cast methods do not use it, and Dispose
  /// deletes it once.
  /// </summary>
  public SWIG_ConverterSettingsCaster() : this(Framework11PINVOKE.new_SWIG_ConverterSettingsCaster(), true) {
  }

}
