/*
 * Contract for any item that exposes a readable name.
 */
namespace Welvitor.OfficeAddin.Processing.Interfaces {
    public interface IContainer {
        string Name { get; }
    }
}
