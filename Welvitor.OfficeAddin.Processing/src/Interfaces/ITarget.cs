/*
 * Contract for a link target: a settable description pair plus read-only destination information.
 */
using Welvitor.OfficeAddin.Processing.Containers;
using Welvitor.OfficeAddin.Processing.Containers.Description;

namespace Welvitor.OfficeAddin.Processing.Interfaces {
    public interface ITarget {
        Pair Description { get; set; }
        DestinationInformation Destination { get; }
    }
}
