/*
 * XmlSerializer mapping for a DeploymentManifest element. Its attributes hold the product name,
 * the four product version parts and the deployment name. A nested AdditionalPackages element
 * holds repeated AdditionalPackage entries, each with a name and version attributes. Every version
 * part is kept as a string, so the serializer does no numeric parsing, and an absent attribute
 * leaves its property null.
 */
using System.Collections.Generic;

using System.Xml.Serialization;
using System.Windows.Forms;

namespace Nexo_Importer
{
    /// <summary>
    /// XmlRoot applies only when this type is serialized on its own. When nested, the element name
    /// comes from the XmlElement on the list property.
    /// </summary>
    [XmlRoot(ElementName = "AdditionalPackage")]
    public class AdditionalPackage
    {
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "VersionMajor")]
        public string VersionMajor { get; set; }
        [XmlAttribute(AttributeName = "VersionMinor")]
        public string VersionMinor { get; set; }
        [XmlAttribute(AttributeName = "VersionBuild")]
        public string VersionBuild { get; set; }
        [XmlAttribute(AttributeName = "VersionRevision")]
        public string VersionRevision { get; set; }
    }

    [XmlRoot(ElementName = "AdditionalPackages")]
    public class AdditionalPackages
    {
        /// <summary>
        /// XmlElement on a List maps each AdditionalPackage child directly to one list entry, with
        /// no extra wrapper element inside AdditionalPackages.
        /// </summary>
        [XmlElement(ElementName = "AdditionalPackage")]
        public List<AdditionalPackage> AdditionalPackage { get; set; }
    }

    [XmlRoot(ElementName = "DeploymentManifest")]
    public class DeploymentManifestXML
    {
        [XmlElement(ElementName = "AdditionalPackages")]
        public AdditionalPackages AdditionalPackages { get; set; }
        [XmlAttribute(AttributeName = "ProductName")]
        public string ProductName { get; set; }
        [XmlAttribute(AttributeName = "ProductVersionMajor")]
        public string ProductVersionMajor { get; set; }
        [XmlAttribute(AttributeName = "ProductVersionMinor")]
        public string ProductVersionMinor { get; set; }
        [XmlAttribute(AttributeName = "ProductVersionBuild")]
        public string ProductVersionBuild { get; set; }
        [XmlAttribute(AttributeName = "ProductVersionRevision")]
        public string ProductVersionRevision { get; set; }
        [XmlAttribute(AttributeName = "DeploymentName")]
        public string DeploymentName { get; set; }
    }
}
