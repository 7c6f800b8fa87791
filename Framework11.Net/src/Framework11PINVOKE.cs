/*
 * Declares the managed side of each exported CSharp_* function in the native Framework11 library,
 * passing object handles as HandleRef or IntPtr and option values as int, string, bool or uint.
 * The first use of the class runs two static field initializers. Each builds a helper whose static
 * constructor hands managed delegates to the library: one pair raises exceptions and one delegate
 * builds strings. When native code fails, it calls an exception delegate, and the resulting
 * exception waits in a per-thread slot of SWIGPendingException. It stays there until someone
 * checks Pending and takes it with Retrieve.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The SWIG glue: one DllImport for each native entry point of Framework11, and the helpers that
/// let native code hand back strings and raise exceptions that the wrappers rethrow.
/// </summary>
class Framework11PINVOKE {

  /// <summary>
  /// Holds the two callbacks native code uses to raise .NET exceptions. Its static constructor
  /// registers them once, the first time the class is touched, and the swigExceptionHelper field
  /// initializer below is what touches it.
  /// </summary>
  protected class SWIGExceptionHelper {

    /// <summary>
    /// Native code calls this through a function pointer, passing only a message.
    /// </summary>
    public delegate void ExceptionDelegate(string message);
    /// <summary>
    /// Variant that also carries the name of the offending parameter, which becomes the ParamName
    /// of an ArgumentNullException.
    /// </summary>
    public delegate void ExceptionArgumentDelegate(string message, string paramName);

    /// <summary>
    /// The delegates live in static fields so they stay reachable for the life of the process.
    /// Native code holds only raw function pointers to them, and a delegate collected by the
    /// garbage collector would leave those pointers dangling.
    /// </summary>
    static ExceptionDelegate ioDelegate = new ExceptionDelegate(SetPendingIOException);
    static ExceptionArgumentDelegate argumentNullDelegate = new ExceptionArgumentDelegate(SetPendingArgumentNullException);

    [DllImport("Framework11", EntryPoint="SWIGRegisterExceptionCallbacks_Framework11")]
    public static extern void SWIGRegisterExceptionCallbacks_Framework11(ExceptionDelegate ioDelegate);

    /// <summary>
    /// The C# method name differs from the export name. Only the EntryPoint string decides which
    /// native function is bound.
    /// </summary>
    [DllImport("Framework11", EntryPoint="SWIGRegisterExceptionArgumentCallbacks_Framework11")]
    public static extern void SWIGRegisterExceptionCallbacksArgument_Framework11(ExceptionArgumentDelegate argumentNullDelegate);

    /// <summary>
    /// Wraps the message in an IOException and chains any exception already pending on this thread
    /// as its inner exception. Retrieve runs first, as the argument, so the slot is empty again
    /// when Set checks it.
    /// </summary>
    static void SetPendingIOException(string message) {
      SWIGPendingException.Set(new System.IO.IOException(message, SWIGPendingException.Retrieve()));
    }

    /// <summary>
    /// ArgumentNullException has no constructor that takes both a parameter name and an inner
    /// exception. So an earlier pending exception survives only as text appended to the message.
    /// </summary>
    static void SetPendingArgumentNullException(string message, string paramName) {
      // Retrieving here also clears this thread's slot, which Set below requires.
      Exception e = SWIGPendingException.Retrieve();
      // For example, the message "value was null" with a pending inner message "disk full" becomes
      // "value was null Inner Exception: disk full".
      if (e != null) message = message + " Inner Exception: " + e.Message;
      // The constructor takes paramName first and the message second.
      SWIGPendingException.Set(new ArgumentNullException(paramName, message));
    }

    /// <summary>
    /// Runs once per process, before the first use of this class. It registers both callbacks so
    /// native code can raise exceptions on any later call.
    /// </summary>
    static SWIGExceptionHelper() {
      SWIGRegisterExceptionCallbacks_Framework11(ioDelegate);
      SWIGRegisterExceptionCallbacksArgument_Framework11(argumentNullDelegate);
    }
  }

  /// <summary>
  /// Creating this instance forces the helper's static constructor. The callbacks are therefore
  /// registered while Framework11PINVOKE initializes, before any entry point below can run. The
  /// instance itself carries no state.
  /// </summary>
  protected static SWIGExceptionHelper swigExceptionHelper = new SWIGExceptionHelper();

  /// <summary>
  /// A one-slot store per thread for an exception raised by native code: Set fills it, Retrieve
  /// empties it, and Pending reports whether it is full.
  /// </summary>
  public class SWIGPendingException {
    /// <summary>
    /// ThreadStatic gives each thread its own slot, so an exception raised during one thread's
    /// native call is never seen by another. The initializer runs only on the first thread; other
    /// threads start with the default null, which is the same value.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException = null;
    /// <summary>
    /// A process-wide count of slots that are currently full. It changes only under exceptionsLock,
    /// and because Pending tests it first, the thread-static slot is not read while the count is
    /// zero.
    /// </summary>
    private static int numExceptionsPending = 0;
    private static object exceptionsLock = new object();

    public static bool Pending {
      get {
        // Both tests are needed. The count can be positive because of another thread, so this
        // thread's own slot decides the answer.
        return numExceptionsPending > 0 && pendingException != null;
      }
    }

    /// <summary>
    /// Does not overwrite. If this thread's slot is still full, the earlier exception was never
    /// retrieved. The new exception then becomes the inner exception of a fatal
    /// ApplicationException, which is thrown instead and leaves the slot and count unchanged.
    /// </summary>
    public static void Set(Exception e) {
      if (pendingException != null)
        throw new ApplicationException("FATAL: An earlier pending exception from unmanaged code is missing a corresponding check for the exception", e);
      // The slot is thread-local and needs no lock. Only the shared counter is incremented under
      // the lock.
      pendingException = e;
      lock(exceptionsLock) {
        numExceptionsPending++;
      }
    }

    /// <summary>
    /// Returns this thread's exception and clears the slot, or returns null when nothing is
    /// pending. With nothing pending it changes no state, so it can be called unconditionally, as
    /// both exception callbacks above do.
    /// </summary>
    public static Exception Retrieve() {
      Exception e = null;
      // The guard also keeps this thread from decrementing the counter when its own slot is empty,
      // so the count cannot fall below the number of full slots.
      if (numExceptionsPending > 0 && pendingException != null) {
        e = pendingException;
        // Clearing the slot lets the next Set on this thread succeed.
        pendingException = null;
        lock(exceptionsLock) {
          numExceptionsPending--;
        }
      }
      return e;
    }
  }

  /// <summary>
  /// Lets native code obtain strings by calling back into .NET. The marshaller converts the native
  /// text to a managed string for the argument and converts the returned string back for native
  /// use.
  /// </summary>
  protected class SWIGStringHelper {

    public delegate string SWIGStringDelegate(string message);
    /// <summary>
    /// Kept in a static field for the same reason as the exception delegates: native code keeps
    /// only the function pointer.
    /// </summary>
    static SWIGStringDelegate stringDelegate = new SWIGStringDelegate(CreateString);

    [DllImport("Framework11", EntryPoint="SWIGRegisterStringCallback_Framework11")]
    public static extern void SWIGRegisterStringCallback_Framework11(SWIGStringDelegate stringDelegate);

    /// <summary>
    /// An identity function: all the work happens in marshalling the argument and the return value,
    /// not in this body.
    /// </summary>
    static string CreateString(string cString) {
      return cString;
    }

    /// <summary>
    /// Registers the callback once, on first access to this class, which the swigStringHelper
    /// initializer below triggers.
    /// </summary>
    static SWIGStringHelper() {
      SWIGRegisterStringCallback_Framework11(stringDelegate);
    }
  }

  /// <summary>
  /// Like swigExceptionHelper above, this initializer exists to run the helper's static constructor
  /// when Framework11PINVOKE initializes.
  /// </summary>
  static protected SWIGStringHelper swigStringHelper = new SWIGStringHelper();

  /// <summary>
  /// Because an explicit static constructor exists, even an empty one, the runtime runs the static
  /// field initializers above exactly when the class is first used. Both helpers are therefore
  /// registered before the first native call.
  /// </summary>
  static Framework11PINVOKE() {
  }

  /// <summary>
  /// Takes the provider type's int value and returns a raw pointer. Framework11.CreateConverter
  /// treats IntPtr.Zero as failure and returns null in that case.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_CreateConverter")]
  public static extern IntPtr CreateConverter(int jarg1);

  /// <summary>
  /// Each getter takes only the settings handle. Most options come back as int, text options as
  /// string, and the page center and page number options as bool and uint. HandleRef keeps the
  /// managed wrapper reachable until the call returns, so its finalizer cannot delete the native
  /// object in the middle of the call.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetActionIfFontEmbedFailed")]
  public static extern int IConverterSettings_GetActionIfFontEmbedFailed(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetAllowCopyContent")]
  public static extern int IConverterSettings_GetAllowCopyContent(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetAllowEdit")]
  public static extern int IConverterSettings_GetAllowEdit(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetAllowPrint")]
  public static extern int IConverterSettings_GetAllowPrint(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetAllowScreenReaderAccess")]
  public static extern int IConverterSettings_GetAllowScreenReaderAccess(HandleRef jarg1);

  /// <summary>
  /// A string return value is copied into a new managed string.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetApplication")]
  public static extern string IConverterSettings_GetApplication(HandleRef jarg1);

  /// <summary>
  /// This getter's export name is plural (GetAttachOriginalFiles), while the matching setter's is
  /// singular (SetAttachOriginalFile). Each binds by its own exact EntryPoint string.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetAttachOriginalFiles")]
  public static extern string IConverterSettings_GetAttachOriginalFiles(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetAuthor")]
  public static extern string IConverterSettings_GetAuthor(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetCloseProgressAfterConversion")]
  public static extern int IConverterSettings_GetCloseProgressAfterConversion(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetColorDownsampleDPI")]
  public static extern int IConverterSettings_GetColorDownsampleDPI(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetColorDownsampleType")]
  public static extern int IConverterSettings_GetColorDownsampleType(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetColorEncoder")]
  public static extern int IConverterSettings_GetColorEncoder(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetDocumentEncryption")]
  public static extern int IConverterSettings_GetDocumentEncryption(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetEmbedBase14FontsState")]
  public static extern int IConverterSettings_GetEmbedBase14FontsState(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetFileExistAction")]
  public static extern int IConverterSettings_GetFileExistAction(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetFileName")]
  public static extern string IConverterSettings_GetFileName(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetFontOptimization")]
  public static extern int IConverterSettings_GetFontOptimization(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetGrayDownsampleDPI")]
  public static extern int IConverterSettings_GetGrayDownsampleDPI(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetGrayDownsampleType")]
  public static extern int IConverterSettings_GetGrayDownsampleType(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetGrayEncoder")]
  public static extern int IConverterSettings_GetGrayEncoder(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetHyperlinkBase")]
  public static extern string IConverterSettings_GetHyperlinkBase(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetKeywords")]
  public static extern string IConverterSettings_GetKeywords(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetMonoDownsampleDPI")]
  public static extern int IConverterSettings_GetMonoDownsampleDPI(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetMonoDownsampleType")]
  public static extern int IConverterSettings_GetMonoDownsampleType(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetMonoEncoder")]
  public static extern int IConverterSettings_GetMonoEncoder(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetOpenFileAfterConversion")]
  public static extern int IConverterSettings_GetOpenFileAfterConversion(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetOwnerPassword")]
  public static extern string IConverterSettings_GetOwnerPassword(HandleRef jarg1);

  /// <summary>
  /// Without a MarshalAs attribute, bool crosses the boundary as a four-byte value, where any
  /// nonzero value means true.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetPageCenter")]
  public static extern bool IConverterSettings_GetPageCenter(HandleRef jarg1);

  /// <summary>
  /// The page number crosses as an unsigned 32-bit value, so it cannot be negative on the managed
  /// side.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetPageNumber")]
  public static extern uint IConverterSettings_GetPageNumber(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetPageOrientation")]
  public static extern int IConverterSettings_GetPageOrientation(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetPageSize")]
  public static extern int IConverterSettings_GetPageSize(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetPageView")]
  public static extern int IConverterSettings_GetPageView(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetPageZoom")]
  public static extern int IConverterSettings_GetPageZoom(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetPdfConversionOptimize")]
  public static extern int IConverterSettings_GetPdfConversionOptimize(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetPdfaNotCompliant")]
  public static extern int IConverterSettings_GetPdfaNotCompliant(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetPortfolioFileName")]
  public static extern string IConverterSettings_GetPortfolioFileName(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetSaveAs")]
  public static extern int IConverterSettings_GetSaveAs(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetSourceDocumentType")]
  public static extern int IConverterSettings_GetSourceDocumentType(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetSourceFileName")]
  public static extern string IConverterSettings_GetSourceFileName(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetSubject")]
  public static extern string IConverterSettings_GetSubject(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetTaggedModeState")]
  public static extern int IConverterSettings_GetTaggedModeState(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetTitle")]
  public static extern string IConverterSettings_GetTitle(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_GetUserPassword")]
  public static extern string IConverterSettings_GetUserPassword(HandleRef jarg1);

  /// <summary>
  /// Both file operations take the settings handle and a path, and return an int status unchanged.
  /// The example program just prints the status from SaveOptionsToFile, using the output path plus
  /// ".options".
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_LoadOptionsFromFile")]
  public static extern int IConverterSettings_LoadOptionsFromFile(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SaveOptionsToFile")]
  public static extern int IConverterSettings_SaveOptionsToFile(HandleRef jarg1, string jarg2);

  /// <summary>
  /// Setters mirror the getters: the settings handle comes first, then the new value as int,
  /// string, bool or uint.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetActionIfFontEmbedFailed")]
  public static extern void IConverterSettings_SetActionIfFontEmbedFailed(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetAllowCopyContent")]
  public static extern void IConverterSettings_SetAllowCopyContent(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetAllowEdit")]
  public static extern void IConverterSettings_SetAllowEdit(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetAllowPrint")]
  public static extern void IConverterSettings_SetAllowPrint(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetAllowScreenReaderAccess")]
  public static extern void IConverterSettings_SetAllowScreenReaderAccess(HandleRef jarg1, int jarg2);

  /// <summary>
  /// A string argument is copied into a temporary native buffer that is freed when the call
  /// returns. A pointer to it is not valid after the call.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetApplication")]
  public static extern void IConverterSettings_SetApplication(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetAttachOriginalFile")]
  public static extern void IConverterSettings_SetAttachOriginalFile(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetAuthor")]
  public static extern void IConverterSettings_SetAuthor(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetCloseProgressAfterConversion")]
  public static extern void IConverterSettings_SetCloseProgressAfterConversion(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetColorDownsampleDPI")]
  public static extern void IConverterSettings_SetColorDownsampleDPI(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetColorDownsampleType")]
  public static extern void IConverterSettings_SetColorDownsampleType(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetColorEncoder")]
  public static extern void IConverterSettings_SetColorEncoder(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetDocumentEncryption")]
  public static extern void IConverterSettings_SetDocumentEncryption(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetEmbedBase14FontsState")]
  public static extern void IConverterSettings_SetEmbedBase14FontsState(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetFileExistAction")]
  public static extern void IConverterSettings_SetFileExistAction(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetFileName")]
  public static extern void IConverterSettings_SetFileName(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetFontOptimization")]
  public static extern void IConverterSettings_SetFontOptimization(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetGrayDownsampleDPI")]
  public static extern void IConverterSettings_SetGrayDownsampleDPI(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetGrayDownsampleType")]
  public static extern void IConverterSettings_SetGrayDownsampleType(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetGrayEncoder")]
  public static extern void IConverterSettings_SetGrayEncoder(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetHyperlinkBase")]
  public static extern void IConverterSettings_SetHyperlinkBase(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetKeywords")]
  public static extern void IConverterSettings_SetKeywords(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetMonoDownsampleDPI")]
  public static extern void IConverterSettings_SetMonoDownsampleDPI(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetMonoDownsampleType")]
  public static extern void IConverterSettings_SetMonoDownsampleType(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetMonoEncoder")]
  public static extern void IConverterSettings_SetMonoEncoder(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetOpenFileAfterConversion")]
  public static extern void IConverterSettings_SetOpenFileAfterConversion(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetOwnerPassword")]
  public static extern void IConverterSettings_SetOwnerPassword(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetPageCenter")]
  public static extern void IConverterSettings_SetPageCenter(HandleRef jarg1, bool jarg2);

  /// <summary>
  /// Takes the page number as uint, matching GetPageNumber.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetPageNumber")]
  public static extern void IConverterSettings_SetPageNumber(HandleRef jarg1, uint jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetPageOrientation")]
  public static extern void IConverterSettings_SetPageOrientation(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetPageSize")]
  public static extern void IConverterSettings_SetPageSize(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetPageView")]
  public static extern void IConverterSettings_SetPageView(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetPageZoom")]
  public static extern void IConverterSettings_SetPageZoom(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetPdfConversionOptimize")]
  public static extern void IConverterSettings_SetPdfConversionOptimize(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetPdfaNotCompliant")]
  public static extern void IConverterSettings_SetPdfaNotCompliant(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetPortfolioFileName")]
  public static extern void IConverterSettings_SetPortfolioFileName(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetSaveAs")]
  public static extern void IConverterSettings_SetSaveAs(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetSourceDocumentType")]
  public static extern void IConverterSettings_SetSourceDocumentType(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetSourceFileName")]
  public static extern void IConverterSettings_SetSourceFileName(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetSubject")]
  public static extern void IConverterSettings_SetSubject(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetTaggedModeState")]
  public static extern void IConverterSettings_SetTaggedModeState(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetTitle")]
  public static extern void IConverterSettings_SetTitle(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SetUserPassword")]
  public static extern void IConverterSettings_SetUserPassword(HandleRef jarg1, string jarg2);

  /// <summary>
  /// Returns an int that identifies the kind of settings object behind the handle.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverterSettings_SettingsType")]
  public static extern int IConverterSettings_SettingsType(HandleRef jarg1);

  /// <summary>
  /// Takes the converter handle and the callback handle, and returns an int. The example registers
  /// its progress object this way before Print and disposes it only after Print has returned.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverter_CreatorSetProgressCallback")]
  public static extern int IConverter_CreatorSetProgressCallback(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Takes the converter handle and a string and returns nothing, so failures can surface only
  /// through the pending-exception mechanism.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverter_PreProcessDocument")]
  public static extern void IConverter_PreProcessDocument(HandleRef jarg1, string jarg2);

  /// <summary>
  /// Returns the conversion status as an int. In the example, the wrapper's result is compared with
  /// TaskStatement.Success to choose exit code 0 or 1.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverter_Print")]
  public static extern int IConverter_Print(HandleRef jarg1);

  /// <summary>
  /// Returns a raw pointer to the converter's settings object. The example calls this before
  /// setting file names and metadata.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IConverter_Settings")]
  public static extern IntPtr IConverter_Settings(HandleRef jarg1);

  /// <summary>
  /// Each SWIGUpcast export takes a bare pointer to a derived settings object and returns the
  /// pointer to its base-class part. Under C++ multiple inheritance that address can differ from
  /// the input. It takes IntPtr rather than HandleRef because it works on a pointer, not on an
  /// existing wrapper.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IDefaultConverterSettings_SWIGUpcast")]
  public static extern IntPtr IDefaultConverterSettings_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// HTML settings add only a header and footer, each as a string.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IHtmlConverterSettings_GetFooter")]
  public static extern string IHtmlConverterSettings_GetFooter(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IHtmlConverterSettings_GetHeader")]
  public static extern string IHtmlConverterSettings_GetHeader(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IHtmlConverterSettings_SWIGUpcast")]
  public static extern IntPtr IHtmlConverterSettings_SWIGUpcast(IntPtr jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IHtmlConverterSettings_SetFooter")]
  public static extern void IHtmlConverterSettings_SetFooter(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IHtmlConverterSettings_SetHeader")]
  public static extern void IHtmlConverterSettings_SetHeader(HandleRef jarg1, string jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IImageConverterSettings_SWIGUpcast")]
  public static extern IntPtr IImageConverterSettings_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// Excel-specific layout, page optimization and sheet selection options, all crossing as int.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IMsExcelConverterSettings_GetExcelLayout")]
  public static extern int IMsExcelConverterSettings_GetExcelLayout(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IMsExcelConverterSettings_GetOptimizePages")]
  public static extern int IMsExcelConverterSettings_GetOptimizePages(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IMsExcelConverterSettings_GetPrintSheets")]
  public static extern int IMsExcelConverterSettings_GetPrintSheets(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IMsExcelConverterSettings_SWIGUpcast")]
  public static extern IntPtr IMsExcelConverterSettings_SWIGUpcast(IntPtr jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IMsExcelConverterSettings_SetExcelLayout")]
  public static extern void IMsExcelConverterSettings_SetExcelLayout(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IMsExcelConverterSettings_SetOptimizePages")]
  public static extern void IMsExcelConverterSettings_SetOptimizePages(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IMsExcelConverterSettings_SetPrintSheets")]
  public static extern void IMsExcelConverterSettings_SetPrintSheets(HandleRef jarg1, int jarg2);

  /// <summary>
  /// PowerPoint-specific slide framing and layout options, both crossing as int.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IMsPowerPointConverterSettings_GetFrameSlides")]
  public static extern int IMsPowerPointConverterSettings_GetFrameSlides(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IMsPowerPointConverterSettings_GetLayout")]
  public static extern int IMsPowerPointConverterSettings_GetLayout(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IMsPowerPointConverterSettings_SWIGUpcast")]
  public static extern IntPtr IMsPowerPointConverterSettings_SWIGUpcast(IntPtr jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IMsPowerPointConverterSettings_SetFrameSlides")]
  public static extern void IMsPowerPointConverterSettings_SetFrameSlides(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IMsPowerPointConverterSettings_SetLayout")]
  public static extern void IMsPowerPointConverterSettings_SetLayout(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Word settings have only this upcast and a delete export here. The bookmark and link options
  /// the example sets are exported under IOfficeConverterSettings below.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IMsWordConverterSettings_SWIGUpcast")]
  public static extern IntPtr IMsWordConverterSettings_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// The Office-level options are all bool, marshalled as four-byte values.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IOfficeConverterSettings_GetBookmarks")]
  public static extern bool IOfficeConverterSettings_GetBookmarks(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IOfficeConverterSettings_GetExternalCall")]
  public static extern bool IOfficeConverterSettings_GetExternalCall(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IOfficeConverterSettings_GetLinks")]
  public static extern bool IOfficeConverterSettings_GetLinks(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IOfficeConverterSettings_SWIGUpcast")]
  public static extern IntPtr IOfficeConverterSettings_SWIGUpcast(IntPtr jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IOfficeConverterSettings_SetBookmarks")]
  public static extern void IOfficeConverterSettings_SetBookmarks(HandleRef jarg1, bool jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IOfficeConverterSettings_SetExternalCall")]
  public static extern void IOfficeConverterSettings_SetExternalCall(HandleRef jarg1, bool jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IOfficeConverterSettings_SetLinks")]
  public static extern void IOfficeConverterSettings_SetLinks(HandleRef jarg1, bool jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_IOutlookConverterSettings_SWIGUpcast")]
  public static extern IntPtr IOutlookConverterSettings_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// In SWIG's director pattern, the plain export dispatches virtually on the native side. The
  /// Explicit variant runs only the base implementation, so an override can call its base without
  /// the call looping back into managed code.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IProgressCallback_Do")]
  public static extern bool IProgressCallback_Do(HandleRef jarg1, uint jarg2, uint jarg3, uint jarg4);

  [DllImport("Framework11", EntryPoint="CSharp_IProgressCallback_DoSwigExplicitIProgressCallback")]
  public static extern bool IProgressCallback_DoSwigExplicitIProgressCallback(HandleRef jarg1, uint jarg2, uint jarg3, uint jarg4);

  /// <summary>
  /// Same pair for UpdateUI: a virtual call and a base-only call.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IProgressCallback_UpdateUI")]
  public static extern bool IProgressCallback_UpdateUI(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IProgressCallback_UpdateUISwigExplicitIProgressCallback")]
  public static extern bool IProgressCallback_UpdateUISwigExplicitIProgressCallback(HandleRef jarg1);

  /// <summary>
  /// Hands native code two delegates, of the types nested in IProgressCallback, so that calls
  /// native code makes on the callback object reach managed overrides such as the example's
  /// ConsoleProgress.Do. Native code keeps only function pointers, so those delegates must stay
  /// referenced while native code may call them.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_IProgressCallback_director_connect")]
  public static extern void IProgressCallback_director_connect(HandleRef jarg1, IProgressCallback.SwigDelegateIProgressCallback_0 jarg2, IProgressCallback.SwigDelegateIProgressCallback_1 jarg3);

  [DllImport("Framework11", EntryPoint="CSharp_IPublisherConverterSettings_SWIGUpcast")]
  public static extern IntPtr IPublisherConverterSettings_SWIGUpcast(IntPtr jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_IVisioConverterSettings_SWIGUpcast")]
  public static extern IntPtr IVisioConverterSettings_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// ProgressData's three positions cross as int through field getters and setters, while
  /// IProgressCallback_Do receives its positions as uint.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_ProgressData_currentPosition_get")]
  public static extern int ProgressData_currentPosition_get(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_ProgressData_currentPosition_set")]
  public static extern void ProgressData_currentPosition_set(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_ProgressData_lowerBound_get")]
  public static extern int ProgressData_lowerBound_get(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_ProgressData_lowerBound_set")]
  public static extern void ProgressData_lowerBound_set(HandleRef jarg1, int jarg2);

  [DllImport("Framework11", EntryPoint="CSharp_ProgressData_upperBound_get")]
  public static extern int ProgressData_upperBound_get(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_ProgressData_upperBound_set")]
  public static extern void ProgressData_upperBound_set(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Each Cast export takes the general settings handle and returns a pointer to the same settings
  /// viewed as the named kind. The example applies CastWord to the settings of a converter created
  /// with MsWord.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_SWIG_ConverterSettingsCaster_CastDefault")]
  public static extern IntPtr SWIG_ConverterSettingsCaster_CastDefault(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_SWIG_ConverterSettingsCaster_CastExcel")]
  public static extern IntPtr SWIG_ConverterSettingsCaster_CastExcel(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_SWIG_ConverterSettingsCaster_CastHtml")]
  public static extern IntPtr SWIG_ConverterSettingsCaster_CastHtml(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_SWIG_ConverterSettingsCaster_CastImage")]
  public static extern IntPtr SWIG_ConverterSettingsCaster_CastImage(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_SWIG_ConverterSettingsCaster_CastOffice")]
  public static extern IntPtr SWIG_ConverterSettingsCaster_CastOffice(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_SWIG_ConverterSettingsCaster_CastOutlook")]
  public static extern IntPtr SWIG_ConverterSettingsCaster_CastOutlook(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_SWIG_ConverterSettingsCaster_CastPowerPoint")]
  public static extern IntPtr SWIG_ConverterSettingsCaster_CastPowerPoint(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_SWIG_ConverterSettingsCaster_CastPublisher")]
  public static extern IntPtr SWIG_ConverterSettingsCaster_CastPublisher(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_SWIG_ConverterSettingsCaster_CastVisio")]
  public static extern IntPtr SWIG_ConverterSettingsCaster_CastVisio(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_SWIG_ConverterSettingsCaster_CastWord")]
  public static extern IntPtr SWIG_ConverterSettingsCaster_CastWord(HandleRef jarg1);

  /// <summary>
  /// Each delete_ export destroys the native object behind the handle, so any one handle should
  /// reach one of them at most once.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_delete_IConverter")]
  public static extern void delete_IConverter(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IConverterSettings")]
  public static extern void delete_IConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IDefaultConverterSettings")]
  public static extern void delete_IDefaultConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IHtmlConverterSettings")]
  public static extern void delete_IHtmlConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IImageConverterSettings")]
  public static extern void delete_IImageConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IMsExcelConverterSettings")]
  public static extern void delete_IMsExcelConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IMsPowerPointConverterSettings")]
  public static extern void delete_IMsPowerPointConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IMsWordConverterSettings")]
  public static extern void delete_IMsWordConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IOfficeConverterSettings")]
  public static extern void delete_IOfficeConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IOutlookConverterSettings")]
  public static extern void delete_IOutlookConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IProgressCallback")]
  public static extern void delete_IProgressCallback(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IPublisherConverterSettings")]
  public static extern void delete_IPublisherConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_IVisioConverterSettings")]
  public static extern void delete_IVisioConverterSettings(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_ProgressData")]
  public static extern void delete_ProgressData(HandleRef jarg1);

  [DllImport("Framework11", EntryPoint="CSharp_delete_SWIG_ConverterSettingsCaster")]
  public static extern void delete_SWIG_ConverterSettingsCaster(HandleRef jarg1);

  /// <summary>
  /// Creates a native progress-callback object and returns its pointer. director_connect is the
  /// export that attaches managed overrides to such an object.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_new_IProgressCallback")]
  public static extern IntPtr new_IProgressCallback();

  /// <summary>
  /// Creates a native ProgressData whose fields are then read and written through the get and set
  /// exports above.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_new_ProgressData")]
  public static extern IntPtr new_ProgressData();

  /// <summary>
  /// Creates a native caster object, although the Cast exports above take a settings handle rather
  /// than a caster handle.
  /// </summary>
  [DllImport("Framework11", EntryPoint="CSharp_new_SWIG_ConverterSettingsCaster")]
  public static extern IntPtr new_SWIG_ConverterSettingsCaster();
}
