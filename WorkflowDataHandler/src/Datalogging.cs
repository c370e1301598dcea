/*
 * XML-serializable classes describing one datalog record: a Datalogging root holding a device with
 * identity strings, a list of feature XML nodes and configuration data. The data covers timing,
 * files, result, protocol, batch progress, custom fields and the workflow flags. Constructors
 * create only the first two nested levels, so deeper objects stay null until a caller assigns
 * them.
 */
using System;
using System.Xml.Serialization;
using DevLayer.Activity;
using CommLayerInterface;
using System.Xml;
using System.ComponentModel;

namespace WorkflowDataHandler
{
    /// <summary>
    /// The datalogging type design is purely based on XSD file, any change in XSD should be updated here.
    /// Given here just for quick reference
    /// All serializable binding properties should be public access
    /// </summary>

    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [Serializable]
    public class Datalogging
    {
        /// <summary>
        /// Creates Device so callers can set nested fields at once; Device in turn creates
        /// DeviceInfo and ConfigurationData.
        /// </summary>
        public Datalogging()
        {
            this.Device = new DataloggingDevice();
        }

        /// <summary>
        /// Written as an attribute on the root element rather than as a child element, holding 0 to
        /// 255.
        /// </summary>
        [XmlAttributeAttribute]
        public byte Version { get; set; }
        
        public DataloggingDevice Device { get; set; }
    }

    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [Serializable()]
    public class DataloggingDevice
    {
        public DataloggingDevice()
        {
            this.DeviceInfo = new DataloggingDeviceInfo();
            this.ConfigurationData = new DataloggingConfigurationData();
        }

        public DataloggingDeviceInfo DeviceInfo { get; set; }
        /// <summary>
        /// Each node in the array is written as an item named Feature; when the array is null,
        /// XmlSerializer leaves the element out.
        /// </summary>
        [XmlArrayItemAttribute("Feature", IsNullable = false)]
        public XmlNode[] Features { get; set; }
        public DataloggingConfigurationData ConfigurationData { get; set; }
    }

    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [Serializable()]
    public class DataloggingDeviceInfo
    {
        /// <summary>
        /// Empty-string defaults make XmlSerializer write empty elements instead of omitting them,
        /// which is what happens to null strings.
        /// </summary>
        public string DeviceName { get; set; } = string.Empty;
        public string DeviceVersion { get; set; } = string.Empty;
        public string HardwareVersion { get; set; } = string.Empty;
        public string FirmwareRevision { get; set; } = string.Empty;
        public string DeviceIdentifier { get; set; } = string.Empty;
        public string TwelveNc { get; set; } = string.Empty;
    }

    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [Serializable()]
    public class DataloggingConfigurationData
    {
        /// <summary>
        /// Kept as plain text, so whatever format the caller puts in is written unchanged.
        /// </summary>
        public string DateTime { get; set; }
        public string SchedulerFile { get; set; }
        public string FeatureFileLocation { get; set; }
        public ConfigurationResult ConfigurationResult { get; set; }
        /// <summary>
        /// The enum is written as its member name.
        /// </summary>
        public CommType Protocol { get; set; }
        /// <summary>
        /// These three are not created by any constructor here; XmlSerializer omits them while they
        /// are null.
        /// </summary>
        public DataloggingBatchInfo BatchInfo { get; set; }
        public DataloggingCustomFields CustomFields { get; set; }
        public DataloggingWorkflowConfiguration WorkflowConfiguration { get; set; }
    }

    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [Serializable()]
    public class DataloggingBatchInfo
    {
        public uint BatchSize { get; set; }
        public uint BatchProgress { get; set; }
    }

    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [Serializable()]
    public class DataloggingCustomFields
    {
        public string CustomField1 { get; set; } = string.Empty;
        public string CustomField2 { get; set; } = string.Empty;
    }

    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [Serializable()]
    public class DataloggingWorkflowConfiguration
    {
        public string WorkflowVersion { get; set; } = string.Empty;
        public string WorkflowType { get; set; } = string.Empty;
        public string FileLocation { get; set; } = string.Empty;
        /// <summary>
        /// Flags are strings defaulting to "false", so the document always carries a textual value
        /// even when nothing sets them.
        /// </summary>
        public string Verify { get; set; } = "false";
        public string IdentifyAlways { get; set; } = "false";
        public string MultiDevice { get; set; } = "false";
        public string CommissionAll { get; set; } = "false";
        public string CheckDevicemodel { get; set; } = "false";
        public string DaliFactoryNew { get; set; } = "false";
        public string CheckDevicePresent { get; set; } = "false";
        public string CheckDeviceNameOnly { get; set; } = "false";
        public string NoCheckDeviceNameAnd12NC { get; set; } = "false";
    }

}
