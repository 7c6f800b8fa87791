using NetOffice.WordApi;

namespace Welvitor.OfficeAddin.Processing.Word {
    /// <summary>
    /// Container object
    /// </summary>
    public interface IContext {
        /// <summary>
        /// Context type
        /// </summary>
        ContextType Type { get; }
    }
}
