/*
 * Adds one attribute to an element, named from the pair's ToString and valued from its Value's
 * string form.
 */
using System.Xml;
using Welvitor.OfficeAddin.Processing.Containers.Description;

namespace Welvitor.OfficeAddin.Processing.Xml {
    public static class XmlHelper {
        public static void AddAttribute(XmlDocument xmlDocument, XmlElement tag, Pair attributePair) {
            var xmlAttrib = xmlDocument.CreateAttribute(attributePair.ToString());
            xmlAttrib.Value = attributePair.Value.ToString();
            // An attribute with the same name already on the element is replaced.
            tag.Attributes.Append(xmlAttrib);
        }
    }
}
