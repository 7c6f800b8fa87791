/*
 * Gives each container the element name it writes into XML.
 */
namespace Welvitor.OfficeAddin.Processing.Interfaces
{
    public interface IContainer
    {
        string Name { get; }
    }
}
