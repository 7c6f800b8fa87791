namespace Welvitor.OfficeAddin.Processing.Interfaces {
    /// <summary>
    /// Data written to the XML file. The AddToXml methods of the implementations differ in return
    /// type, so nothing is declared here.
    /// </summary>
    public interface IXmlData {
    }
}
