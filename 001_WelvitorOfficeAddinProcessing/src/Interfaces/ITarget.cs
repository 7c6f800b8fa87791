/*
 * Shared shape of bookmarks and hyperlinks: a settable description pair and a read-only
 * destination.
 */
using Welvitor.OfficeAddin.Processing.Containers;
using Welvitor.OfficeAddin.Processing.Containers.Description;

namespace Welvitor.OfficeAddin.Processing.Interfaces
{
    public interface ITarget
    {
        Pair Description { get; set; }
        DestinationInformation Destination { get; }
    }
}
