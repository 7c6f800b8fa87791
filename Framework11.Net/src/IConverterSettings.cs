/*
 * Exposes a native settings object as paired Get/Set methods, each forwarding the stored handle to
 * a Framework11PINVOKE entry of the same name. Enum values cross the boundary as int, and strings,
 * bool and numbers pass as they are. Methods that take a String argument check
 * Framework11PINVOKE.SWIGPendingException after the call and throw what it holds; the other
 * methods return straight away. Derived settings classes share the protected ownership flag, so
 * one chain of Dispose calls deletes the native object at most once.
 */
using System;
using System.Runtime.InteropServices;

public class IConverterSettings : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// This flag is protected rather than private so that derived Dispose overrides can clear it
  /// before calling base.Dispose. Once cleared, the delete below is skipped, and the base only
  /// zeroes its own handle.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// When the object comes from IConverter.Settings, cMemoryOwn is false, and this wrapper never
  /// deletes the native object. The HandleRef keeps this wrapper reachable while a native call that
  /// uses it is still running.
  /// </summary>
  internal IConverterSettings(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so callers can pass null through to a native entry
  /// without a separate check.
  /// </summary>
  internal static HandleRef getCPtr(IConverterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer routes into the virtual Dispose, so a derived object is released through its
  /// most-derived override first.
  /// </summary>
  ~IConverterSettings() {
    Dispose();
  }

  /// <summary>
  /// Trace for an owned object: the handle is nonzero and the flag is true, so the flag is set to
  /// false, delete runs and the handle becomes zero. A later call finds a zero handle and only
  /// suppresses finalization again. The lock keeps the finalizer and an explicit Dispose from
  /// interleaving on the same instance.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          Framework11PINVOKE.delete_IConverterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The native int is cast to CPrintProviderType without a range check. C# allows an enum to hold
  /// a value that names no member, so callers that switch on the result need a default branch.
  /// </summary>
  public virtual CPrintProviderType SettingsType() {
    CPrintProviderType ret = (CPrintProviderType)Framework11PINVOKE.IConverterSettings_SettingsType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The returned int comes unchanged from the native side. If an exception is pending, the throw
  /// replaces the return, so the caller never sees that status.
  /// </summary>
  public virtual int SaveOptionsToFile(String optionsFile) {
    int ret = Framework11PINVOKE.IConverterSettings_SaveOptionsToFile(swigCPtr, optionsFile);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Loading replaces the values that the getters below report, so values read earlier may no
  /// longer match the native object afterwards.
  /// </summary>
  public virtual int LoadOptionsFromFile(String optionsFile) {
    int ret = Framework11PINVOKE.IConverterSettings_LoadOptionsFromFile(swigCPtr, optionsFile);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The string is marshalled from the native return value by the P/Invoke declaration. No
  /// pending-exception check follows it.
  /// </summary>
  public virtual string GetFileName() {
    string ret = Framework11PINVOKE.IConverterSettings_GetFileName(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each String setter follows this pattern: native call, then the pending check. An exception
  /// recorded during the call surfaces here, before the method returns.
  /// </summary>
  public virtual void SetFileName(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetFileName(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetSourceFileName() {
    string ret = Framework11PINVOKE.IConverterSettings_GetSourceFileName(swigCPtr);
    return ret;
  }

  public virtual void SetSourceFileName(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetSourceFileName(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetPortfolioFileName() {
    string ret = Framework11PINVOKE.IConverterSettings_GetPortfolioFileName(swigCPtr);
    return ret;
  }

  public virtual void SetPortfolioFileName(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetPortfolioFileName(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetApplication() {
    string ret = Framework11PINVOKE.IConverterSettings_GetApplication(swigCPtr);
    return ret;
  }

  public virtual void SetApplication(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetApplication(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetAuthor() {
    string ret = Framework11PINVOKE.IConverterSettings_GetAuthor(swigCPtr);
    return ret;
  }

  public virtual void SetAuthor(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetAuthor(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetTitle() {
    string ret = Framework11PINVOKE.IConverterSettings_GetTitle(swigCPtr);
    return ret;
  }

  public virtual void SetTitle(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetTitle(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetSubject() {
    string ret = Framework11PINVOKE.IConverterSettings_GetSubject(swigCPtr);
    return ret;
  }

  public virtual void SetSubject(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetSubject(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetHyperlinkBase() {
    string ret = Framework11PINVOKE.IConverterSettings_GetHyperlinkBase(swigCPtr);
    return ret;
  }

  public virtual void SetHyperlinkBase(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetHyperlinkBase(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetKeywords() {
    string ret = Framework11PINVOKE.IConverterSettings_GetKeywords(swigCPtr);
    return ret;
  }

  public virtual void SetKeywords(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetKeywords(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The document type is read and written as an int cast. Its setter, like every enum setter in
  /// this class, has no pending-exception check.
  /// </summary>
  public virtual SourceDocumentType GetSourceDocumentType() {
    SourceDocumentType ret = (SourceDocumentType)Framework11PINVOKE.IConverterSettings_GetSourceDocumentType(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The cast passes any value through. For example, (SourceDocumentType)99 reaches the native side
  /// as 99, because no check on the C# side limits it to named members.
  /// </summary>
  public virtual void SetSourceDocumentType(SourceDocumentType arg0) {
    Framework11PINVOKE.IConverterSettings_SetSourceDocumentType(swigCPtr, (int)arg0);
  }

  /// <summary>
  /// The user and owner passwords are two separate string properties, each with its own native
  /// getter and setter.
  /// </summary>
  public virtual string GetUserPassword() {
    string ret = Framework11PINVOKE.IConverterSettings_GetUserPassword(swigCPtr);
    return ret;
  }

  public virtual void SetUserPassword(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetUserPassword(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetOwnerPassword() {
    string ret = Framework11PINVOKE.IConverterSettings_GetOwnerPassword(swigCPtr);
    return ret;
  }

  public virtual void SetOwnerPassword(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetOwnerPassword(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The edit, copy, print and screen-reader permissions use different enum types. Edit and print
  /// have their own enums, while copy and screen-reader access share EnabledState.
  /// </summary>
  public virtual SecurityChangingAllowed GetAllowEdit() {
    SecurityChangingAllowed ret = (SecurityChangingAllowed)Framework11PINVOKE.IConverterSettings_GetAllowEdit(swigCPtr);
    return ret;
  }

  public virtual void SetAllowEdit(SecurityChangingAllowed arg0) {
    Framework11PINVOKE.IConverterSettings_SetAllowEdit(swigCPtr, (int)arg0);
  }

  public virtual EnabledState GetAllowCopyContent() {
    EnabledState ret = (EnabledState)Framework11PINVOKE.IConverterSettings_GetAllowCopyContent(swigCPtr);
    return ret;
  }

  public virtual void SetAllowCopyContent(EnabledState arg0) {
    Framework11PINVOKE.IConverterSettings_SetAllowCopyContent(swigCPtr, (int)arg0);
  }

  public virtual SecurityPrintingAllowed GetAllowPrint() {
    SecurityPrintingAllowed ret = (SecurityPrintingAllowed)Framework11PINVOKE.IConverterSettings_GetAllowPrint(swigCPtr);
    return ret;
  }

  public virtual void SetAllowPrint(SecurityPrintingAllowed arg0) {
    Framework11PINVOKE.IConverterSettings_SetAllowPrint(swigCPtr, (int)arg0);
  }

  public virtual EnabledState GetAllowScreenReaderAccess() {
    EnabledState ret = (EnabledState)Framework11PINVOKE.IConverterSettings_GetAllowScreenReaderAccess(swigCPtr);
    return ret;
  }

  public virtual void SetAllowScreenReaderAccess(EnabledState arg0) {
    Framework11PINVOKE.IConverterSettings_SetAllowScreenReaderAccess(swigCPtr, (int)arg0);
  }

  /// <summary>
  /// The encryption choice is stored as an EncryptionType sent as int. Nothing in this class links
  /// it to the password properties.
  /// </summary>
  public virtual EncryptionType GetDocumentEncryption() {
    EncryptionType ret = (EncryptionType)Framework11PINVOKE.IConverterSettings_GetDocumentEncryption(swigCPtr);
    return ret;
  }

  public virtual void SetDocumentEncryption(EncryptionType arg0) {
    Framework11PINVOKE.IConverterSettings_SetDocumentEncryption(swigCPtr, (int)arg0);
  }

  /// <summary>
  /// The value is cast from the native int to FileExistAction with no range check.
  /// </summary>
  public virtual FileExistAction GetFileExistAction() {
    FileExistAction ret = (FileExistAction)Framework11PINVOKE.IConverterSettings_GetFileExistAction(swigCPtr);
    return ret;
  }

  public virtual void SetFileExistAction(FileExistAction arg0) {
    Framework11PINVOKE.IConverterSettings_SetFileExistAction(swigCPtr, (int)arg0);
  }

  public virtual EnabledState GetTaggedModeState() {
    EnabledState ret = (EnabledState)Framework11PINVOKE.IConverterSettings_GetTaggedModeState(swigCPtr);
    return ret;
  }

  public virtual void SetTaggedModeState(EnabledState arg0) {
    Framework11PINVOKE.IConverterSettings_SetTaggedModeState(swigCPtr, (int)arg0);
  }

  /// <summary>
  /// The page size travels as a plain int rather than an enum, so this layer applies no mapping or
  /// limit to it.
  /// </summary>
  public virtual int GetPageSize() {
    int ret = Framework11PINVOKE.IConverterSettings_GetPageSize(swigCPtr);
    return ret;
  }

  public virtual void SetPageSize(int arg0) {
    Framework11PINVOKE.IConverterSettings_SetPageSize(swigCPtr, arg0);
  }

  /// <summary>
  /// The compliance level is a PdfCompliance value, while GetPdfaNotCompliant returns an
  /// EmbeddingErrorAction. That is the same enum type that GetActionIfFontEmbedFailed uses below.
  /// </summary>
  public virtual PdfCompliance GetSaveAs() {
    PdfCompliance ret = (PdfCompliance)Framework11PINVOKE.IConverterSettings_GetSaveAs(swigCPtr);
    return ret;
  }

  public virtual void SetSaveAs(PdfCompliance arg0) {
    Framework11PINVOKE.IConverterSettings_SetSaveAs(swigCPtr, (int)arg0);
  }

  public virtual EmbeddingErrorAction GetPdfaNotCompliant() {
    EmbeddingErrorAction ret = (EmbeddingErrorAction)Framework11PINVOKE.IConverterSettings_GetPdfaNotCompliant(swigCPtr);
    return ret;
  }

  public virtual void SetPdfaNotCompliant(EmbeddingErrorAction arg0) {
    Framework11PINVOKE.IConverterSettings_SetPdfaNotCompliant(swigCPtr, (int)arg0);
  }

  /// <summary>
  /// The getter and setter have different names: GetAttachOriginalFiles reads a string, and
  /// SetAttachOriginalFile writes one and checks for a pending exception.
  /// </summary>
  public virtual string GetAttachOriginalFiles() {
    string ret = Framework11PINVOKE.IConverterSettings_GetAttachOriginalFiles(swigCPtr);
    return ret;
  }

  public virtual void SetAttachOriginalFile(String arg0) {
    Framework11PINVOKE.IConverterSettings_SetAttachOriginalFile(swigCPtr, arg0);
    if (Framework11PINVOKE.SWIGPendingException.Pending) throw Framework11PINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual ConversionQuality GetPdfConversionOptimize() {
    ConversionQuality ret = (ConversionQuality)Framework11PINVOKE.IConverterSettings_GetPdfConversionOptimize(swigCPtr);
    return ret;
  }

  public virtual void SetPdfConversionOptimize(ConversionQuality arg0) {
    Framework11PINVOKE.IConverterSettings_SetPdfConversionOptimize(swigCPtr, (int)arg0);
  }

  /// <summary>
  /// Color, gray and mono images each have a DPI, an encoder and a downsample type. Color and gray
  /// share ImageCompression for the encoder, while mono uses MonoImageCompression.
  /// </summary>
  public virtual DownsampleDPI GetColorDownsampleDPI() {
    DownsampleDPI ret = (DownsampleDPI)Framework11PINVOKE.IConverterSettings_GetColorDownsampleDPI(swigCPtr);
    return ret;
  }

  public virtual void SetColorDownsampleDPI(DownsampleDPI arg0) {
    Framework11PINVOKE.IConverterSettings_SetColorDownsampleDPI(swigCPtr, (int)arg0);
  }

  public virtual ImageCompression GetColorEncoder() {
    ImageCompression ret = (ImageCompression)Framework11PINVOKE.IConverterSettings_GetColorEncoder(swigCPtr);
    return ret;
  }

  public virtual void SetColorEncoder(ImageCompression arg0) {
    Framework11PINVOKE.IConverterSettings_SetColorEncoder(swigCPtr, (int)arg0);
  }

  public virtual DownsampleType GetColorDownsampleType() {
    DownsampleType ret = (DownsampleType)Framework11PINVOKE.IConverterSettings_GetColorDownsampleType(swigCPtr);
    return ret;
  }

  public virtual void SetColorDownsampleType(DownsampleType arg0) {
    Framework11PINVOKE.IConverterSettings_SetColorDownsampleType(swigCPtr, (int)arg0);
  }

  public virtual DownsampleDPI GetGrayDownsampleDPI() {
    DownsampleDPI ret = (DownsampleDPI)Framework11PINVOKE.IConverterSettings_GetGrayDownsampleDPI(swigCPtr);
    return ret;
  }

  public virtual void SetGrayDownsampleDPI(DownsampleDPI arg0) {
    Framework11PINVOKE.IConverterSettings_SetGrayDownsampleDPI(swigCPtr, (int)arg0);
  }

  public virtual ImageCompression GetGrayEncoder() {
    ImageCompression ret = (ImageCompression)Framework11PINVOKE.IConverterSettings_GetGrayEncoder(swigCPtr);
    return ret;
  }

  public virtual void SetGrayEncoder(ImageCompression arg0) {
    Framework11PINVOKE.IConverterSettings_SetGrayEncoder(swigCPtr, (int)arg0);
  }

  public virtual DownsampleType GetGrayDownsampleType() {
    DownsampleType ret = (DownsampleType)Framework11PINVOKE.IConverterSettings_GetGrayDownsampleType(swigCPtr);
    return ret;
  }

  public virtual void SetGrayDownsampleType(DownsampleType arg0) {
    Framework11PINVOKE.IConverterSettings_SetGrayDownsampleType(swigCPtr, (int)arg0);
  }

  public virtual DownsampleDPI GetMonoDownsampleDPI() {
    DownsampleDPI ret = (DownsampleDPI)Framework11PINVOKE.IConverterSettings_GetMonoDownsampleDPI(swigCPtr);
    return ret;
  }

  public virtual void SetMonoDownsampleDPI(DownsampleDPI arg0) {
    Framework11PINVOKE.IConverterSettings_SetMonoDownsampleDPI(swigCPtr, (int)arg0);
  }

  public virtual DownsampleType GetMonoDownsampleType() {
    DownsampleType ret = (DownsampleType)Framework11PINVOKE.IConverterSettings_GetMonoDownsampleType(swigCPtr);
    return ret;
  }

  public virtual void SetMonoDownsampleType(DownsampleType arg0) {
    Framework11PINVOKE.IConverterSettings_SetMonoDownsampleType(swigCPtr, (int)arg0);
  }

  /// <summary>
  /// The mono encoder is cast to MonoImageCompression, not to ImageCompression, so the two enums
  /// cannot be swapped without an explicit cast.
  /// </summary>
  public virtual MonoImageCompression GetMonoEncoder() {
    MonoImageCompression ret = (MonoImageCompression)Framework11PINVOKE.IConverterSettings_GetMonoEncoder(swigCPtr);
    return ret;
  }

  public virtual void SetMonoEncoder(MonoImageCompression arg0) {
    Framework11PINVOKE.IConverterSettings_SetMonoEncoder(swigCPtr, (int)arg0);
  }

  public virtual EmbeddingErrorAction GetActionIfFontEmbedFailed() {
    EmbeddingErrorAction ret = (EmbeddingErrorAction)Framework11PINVOKE.IConverterSettings_GetActionIfFontEmbedFailed(swigCPtr);
    return ret;
  }

  public virtual void SetActionIfFontEmbedFailed(EmbeddingErrorAction arg0) {
    Framework11PINVOKE.IConverterSettings_SetActionIfFontEmbedFailed(swigCPtr, (int)arg0);
  }

  /// <summary>
  /// The font optimization setting is a FontEmbedding value. The base-14 option below is a separate
  /// EnabledState.
  /// </summary>
  public virtual FontEmbedding GetFontOptimization() {
    FontEmbedding ret = (FontEmbedding)Framework11PINVOKE.IConverterSettings_GetFontOptimization(swigCPtr);
    return ret;
  }

  public virtual void SetFontOptimization(FontEmbedding newValue) {
    Framework11PINVOKE.IConverterSettings_SetFontOptimization(swigCPtr, (int)newValue);
  }

  public virtual EnabledState GetEmbedBase14FontsState() {
    EnabledState ret = (EnabledState)Framework11PINVOKE.IConverterSettings_GetEmbedBase14FontsState(swigCPtr);
    return ret;
  }

  public virtual void SetEmbedBase14FontsState(EnabledState newValue) {
    Framework11PINVOKE.IConverterSettings_SetEmbedBase14FontsState(swigCPtr, (int)newValue);
  }

  /// <summary>
  /// The page view, orientation and zoom settings each round-trip through their own enum as an int.
  /// </summary>
  public virtual PageView GetPageView() {
    PageView ret = (PageView)Framework11PINVOKE.IConverterSettings_GetPageView(swigCPtr);
    return ret;
  }

  public virtual void SetPageView(PageView arg0) {
    Framework11PINVOKE.IConverterSettings_SetPageView(swigCPtr, (int)arg0);
  }

  public virtual PageOrientation GetPageOrientation() {
    PageOrientation ret = (PageOrientation)Framework11PINVOKE.IConverterSettings_GetPageOrientation(swigCPtr);
    return ret;
  }

  public virtual void SetPageOrientation(PageOrientation arg0) {
    Framework11PINVOKE.IConverterSettings_SetPageOrientation(swigCPtr, (int)arg0);
  }

  public virtual PageZoom GetPageZoom() {
    PageZoom ret = (PageZoom)Framework11PINVOKE.IConverterSettings_GetPageZoom(swigCPtr);
    return ret;
  }

  public virtual void SetPageZoom(PageZoom arg0) {
    Framework11PINVOKE.IConverterSettings_SetPageZoom(swigCPtr, (int)arg0);
  }

  /// <summary>
  /// The page number is a uint. In an unchecked context, an int of -1 cast to uint becomes
  /// 4294967295 before it reaches SetPageNumber.
  /// </summary>
  public virtual uint GetPageNumber() {
    uint ret = Framework11PINVOKE.IConverterSettings_GetPageNumber(swigCPtr);
    return ret;
  }

  public virtual void SetPageNumber(uint arg0) {
    Framework11PINVOKE.IConverterSettings_SetPageNumber(swigCPtr, arg0);
  }

  /// <summary>
  /// The bool is marshalled directly, with no enum in between.
  /// </summary>
  public virtual bool GetPageCenter() {
    bool ret = Framework11PINVOKE.IConverterSettings_GetPageCenter(swigCPtr);
    return ret;
  }

  public virtual void SetPageCenter(bool arg0) {
    Framework11PINVOKE.IConverterSettings_SetPageCenter(swigCPtr, arg0);
  }

  /// <summary>
  /// These settings for after conversion use EnabledState like the other on/off options, rather
  /// than bool like GetPageCenter.
  /// </summary>
  public virtual EnabledState GetCloseProgressAfterConversion() {
    EnabledState ret = (EnabledState)Framework11PINVOKE.IConverterSettings_GetCloseProgressAfterConversion(swigCPtr);
    return ret;
  }

  public virtual void SetCloseProgressAfterConversion(EnabledState arg0) {
    Framework11PINVOKE.IConverterSettings_SetCloseProgressAfterConversion(swigCPtr, (int)arg0);
  }

  public virtual EnabledState GetOpenFileAfterConversion() {
    EnabledState ret = (EnabledState)Framework11PINVOKE.IConverterSettings_GetOpenFileAfterConversion(swigCPtr);
    return ret;
  }

  public virtual void SetOpenFileAfterConversion(EnabledState arg0) {
    Framework11PINVOKE.IConverterSettings_SetOpenFileAfterConversion(swigCPtr, (int)arg0);
  }

}
