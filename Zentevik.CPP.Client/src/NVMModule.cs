using System.Collections.Generic;

namespace Zentevik.CPP.Client
{
    //Purpose: This class holds the device configuration data
    public class NVMModule
    {
        public string eui64;
        public string kpsNVMPath;
        public byte[] privateKey;
        public string productId;
        public string country;
        public string language;
        /// <summary>
        /// The nested lists are never initialized here, so callers must create them before use.
        /// </summary>
        public List<NVMModule.DeviceProperty> devicePropertyList;
        public List<NVMModule.Component> componentList;
        public List<string> dpUrlList;
        public NVMModule.ProxyInfo proxyDetails;

        //Purpose: This class holds a device property name and value
        public class DeviceProperty
        {
            public string propertyName;
            public string propertyValue;
        }

        //Purpose: This class holds a component identifier, version and description
        public class Component
        {
            public string componentId;
            public uint componentVersion;
            public string description;
        }

        //Purpose: This class holds the proxy address and port
        public class ProxyInfo
        {
            public string address;
            public int port;
        }
    }// public class NVMModule
}// namespaceEnd
