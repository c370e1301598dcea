using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Xml.Serialization;
using static Zentevik.CPP.Client.NVMModule;


namespace Zentevik.CPP.Client
{
    internal partial class NVMHandler
    {
        /// <summary>
        /// Set the private key.
        /// </summary>
        /// <param name="id">Identifier indicating the property value to be set</param>
        /// <param name="pValue">Byte string containing the information to be set</param>
        /// <param name="uiValueSize">Size of pValue</param>
        unsafe internal static icpErrorEn icpPAL_NVM_SetPropertyByteArray(icpNVMIdEn id, byte* pValue, uint uiValueSize)
        {
            icpErrorEn icpRetval = icpErrorEn.ICP_ERR_NONE;

            switch (id)
            {
                // Only the private key is stored; any other id is ignored while success is still
                // returned.
                case icpNVMIdEn.icpNVMId_PrivateKey:
                    setPrivateKey(pValue, uiValueSize);
                    break;

                default:
                    break;
            }

            return icpRetval;
        }

        /// <summary>
        /// Set the ICP client EUI64.
        /// </summary>
        /// <param name="id">Identifier indicating the property value to be set</param>
        /// <param name="pValue">Byte string containing the information to be set</param>
        unsafe internal static icpErrorEn icpPAL_NVM_SetPropertyString(icpNVMIdEn id, byte* pValue)
        {
            icpErrorEn icpRetval = icpErrorEn.ICP_ERR_NONE;

            switch (id)
            {
                case icpNVMIdEn.icpNVMId_Eui64:
                    {
                        // Reads a zero-terminated string from native memory, so pValue must not be
                        // null and must be terminated.
                        NVMHandler.eui64 = new string((sbyte*)pValue);
                		break;
                    }

                default:
                    break;
            }
            return icpRetval;
        }

        unsafe private static void GetKeyValuePair(sbyte* stringParameter, sbyte* stringValue)
        {
            // Copies one line: stops at the terminating zero or at the first carriage return or
            // line feed, so "key=value\r\n" copies "key=value". The destination must have room for
            // the copied characters plus the terminating zero.
            while ((*stringParameter != '\0') && (*stringParameter != '\r') && (*stringParameter != '\n'))
            {
                *stringValue = (*stringParameter);
                stringValue++;
                stringParameter++;
            }
            *stringValue = 0;
        }

        unsafe private static byte AsciiTOHex(sbyte* asciichar, sbyte* displayString)
        {

            byte tempValue = 0, value = 0;

            // Reads until the terminating zero, so the input must be zero-terminated; an empty
            // string returns 0.
            while (*asciichar != '\0')
            {
                tempValue = (byte)*asciichar;
                asciichar++;

                if (tempValue >= '0' && tempValue <= '9')
                {
                    tempValue = (byte)(tempValue - (byte)'0');
                }
                else if (tempValue >= 'a' && tempValue <= 'f')
                {
                    tempValue = (byte)(tempValue - (byte)'a' + 10);
                }
                else if (tempValue >= 'A' && tempValue <= 'F')
                {
                    tempValue = (byte)(tempValue - (byte)'A' + 10);
                }
                // Shift the running value one hex digit left and add the new digit; "3F" gives 3
                // then 3*16+15 = 63. The byte cast keeps only the last two digits, so "1FF" yields
                // 0xFF. A character outside 0-9, a-f and A-F is not converted and adds its raw
                // code.
                value = (byte)((value * 16) + tempValue);
            }


            return value;
        }


        #region IPAL_NVM Methods

        /// <summary>
        /// Loads the default NVM values from the bootstrap data.
        /// </summary>
        /// <returns>Success or failure code.</returns>
        unsafe internal static icpErrorEn icpPAL_LoadDefaultNVM()
        {
            int iLoopVar;
            int privatekeylength = 0;
            // Resets the identifier, key and product id to their bootstrap values, discarding
            // anything set through the setter callbacks.
            NVMHandler.eui64 = NVMHandler.boostrapId;

            if (null != NVMHandler.bootstrapKey)
            {
                privatekeylength = bootstrapKey.Length;
                // A fresh array the length of the bootstrap key, so a later setPrivateKey can
                // write at most that many bytes. When bootstrapKey is null the previous privateKey
                // is left untouched.
                privateKey = new byte[privatekeylength];
                
                for (iLoopVar = 0; iLoopVar < (privatekeylength); iLoopVar++)
                {
                    privateKey[iLoopVar] = bootstrapKey[iLoopVar];
                }
            }
            NVMHandler.productId = NVMHandler.bootstrapProductId;            
            return icpErrorEn.ICP_ERR_NONE;
        }

        /// <summary>
        /// This API initializes NVM module. It loads Production ID and Bootstrap Key and EUI-64.
        /// </summary>
        /// <returns></returns>
        unsafe internal static icpErrorEn icpPAL_NVM_Init()
        {
            initializeNVM();
            return icpErrorEn.ICP_ERR_NONE;
        }

        /// <summary>
        /// Identifier indicating the property value to be get with Byte array as value
        /// </summary>
        /// <param name="id">Identifier indicating the property value to be get</param>
        /// <param name="ppValue">list containing the information of the requested property</param>
        /// <param name="pValueSize">stores the value size</param>
        /// <returns></returns>
        unsafe internal static icpErrorEn icpPAL_NVM_GetPropertyByteArray(icpNVMIdEn id, byte** ppValue, uint* pValueSize)
        {
            switch (id)
            {
                case icpNVMIdEn.icpNVMId_PrivateKey:
                    getPrivateKey(ppValue, pValueSize);
                    break;
                case icpNVMIdEn.icpNVMId_Certificate:
                    getCertificate(ppValue, pValueSize);
                    break;
                default:
                    break;
            }
            return icpErrorEn.ICP_ERR_NONE;
        }


        /// <summary>
        /// Identifier indicating the property value to be get with Int from the NVM
        /// </summary>
        /// <param name="id">Identifier indicating the property value to be get</param>
        /// <param name="pValue">list containing the information of the requested property</param>
        /// <returns></returns>
        unsafe internal static icpErrorEn icpPAL_NVM_GetPropertyInt(icpNVMIdEn id, uint* pValue)
        {
            switch (id)
            {
                case icpNVMIdEn.icpNVMId_ProxyPresent:
                    // A proxy counts as present only when details exist and the address is not
                    // empty; a port alone does not count.
                    if (NVMHandler.proxyDetails != null && !String.IsNullOrEmpty(NVMHandler.proxyDetails.address))
                    {
                        *pValue = 1;
                    }
                    else
                    {
                        *pValue = 0;
                    }
                    break;

                case icpNVMIdEn.icpNVMId_ProxyPort:
                    {
                        // With no proxy details the port output is left unchanged instead of being
                        // set to 0.
                        if (NVMHandler.proxyDetails != null)
                        {
                            *pValue = (uint)NVMHandler.proxyDetails.port;
                        }
                    }
                    break;

                case icpNVMIdEn.icpNVMId_ComponentCount:
                    *pValue = (uint)getComponentCount();
                    break;
                case icpNVMIdEn.icpNVMId_DevicePropertyCount:
                    *pValue = (uint)getDevicePropertyCount();
                    break;

                // Only integer ids that are not handled return an error; the byte array and string
                // setters and getters ignore ids they do not handle and still report success.
                default:
                    return icpErrorEn.ICP_ERR_UNNAMED_CPP_CLIENT;
            }
            return icpErrorEn.ICP_ERR_NONE;
        }

        /// <summary>
        /// Set the appropriate product information. 
        /// </summary>
        /// <param name="pProductInfo">pointer to the product information structure</param>
        /// <returns>ICP_ERR_NONE - Success</returns>
        unsafe internal static icpErrorEn icpPAL_NVM_GetProductInfo(icpNVMProductInfoSt* pProductInfo)
        {
            // The product id is written at the start of the structure and is written again on the
            // next line with the same 24-character limit.
            icpPAL_NVM_GetProductId((byte*)pProductInfo);

            // Fixed limits for each field: 24 characters for the product id, 3 for the country and
            // 16 for the language; the peripheral type flag and version are always 0.
            MarshalExt.CopyString(productId, (sbyte*)pProductInfo, 24);
            pProductInfo->ucPeripheralTypeFlag = 0;
            pProductInfo->ucVersion = 0;
            MarshalExt.CopyString(country, (sbyte*)&pProductInfo->Country, 3);
            MarshalExt.CopyString(language, (sbyte*)&pProductInfo->Language, 16);

            return icpErrorEn.ICP_ERR_NONE;
        }

        /// <summary>
        /// Set the Product ID information
        /// </summary>
        /// <param name="pProductId">Pointer to the product id</param>
        /// <returns>ICP_ERR_NONE - Success</returns>
        unsafe internal static icpErrorEn icpPAL_NVM_GetProductId(byte* pProductId)
        {
            MarshalExt.CopyString(productId, (sbyte*)pProductId, 24);
            return icpErrorEn.ICP_ERR_NONE;
        }

        /// <summary>
        /// get the component information from the list for specific id
        /// </summary>
        /// <param name="uiComponentIndex">id of the list</param>
        /// <returns>component object values</returns>
        private static Component getComponentInfo(uint uiComponentIndex)
        {
            Component pCopyFromComponentInfo = null;
            pCopyFromComponentInfo = new Component();

            lock (NVMHandler.componentLock){
                // The index is not checked against the list, so an index at or past the count
                // throws; callers are expected to stay below the value of getComponentCount. The
                // Component created above is replaced by the list entry.
                pCopyFromComponentInfo = NVMHandler.componentList[uiComponentIndex];
            }

            return pCopyFromComponentInfo;
        }
        
        /// <summary>
        /// Get the device property from the list for specific id
        /// </summary>
        /// <param name="uiIndex">id of the list</param>
        /// <returns>deviceproperty object values</returns>
        private static DeviceProperty getDeviceProperty(uint uiIndex)
        {
            DeviceProperty pCopyFromDevicePropertyInfo = null;
            pCopyFromDevicePropertyInfo = new DeviceProperty();
            
            lock (NVMHandler.devicePropertyLock){
                // Same rule as for components: the index must be below getDevicePropertyCount, and
                // the returned object is the list entry itself.
                pCopyFromDevicePropertyInfo = NVMHandler.devicePropertyList[uiIndex];
            }
            
            return pCopyFromDevicePropertyInfo;
        }
        
        /// <summary>
        /// Set the Private Key information
        /// </summary>
        /// <param name="pValue">Pointer to the private Key</param>
        /// <param name="uiValueSize">Pointer to the size of Private Key</param>
        /// <returns>ICP_ERR_NONE - Success</returns>
        unsafe internal static void setPrivateKey(byte* pValue, uint uiValueSize)
        {
            IntPtr mptr = new IntPtr(pValue);
            // Replaces privateKey with a new array sized to the new key and copies the key into
            // it.
            privateKey = new byte[uiValueSize];
            Marshal.Copy(mptr, privateKey, 0, (int)uiValueSize);
        }

        /// <summary>
        /// Get the certificate information
        /// </summary>
        /// <param name="ppValue">Receives a pointer to a copy of the certificate</param>
        /// <param name="pValueSize">Receives the size of the certificate</param>
        unsafe internal static void getCertificate(byte** ppValue, uint* pValueSize)
        {
            if (null != NVMHandler.certificate)
            {
                // The certificate is copied into a buffer allocated through dll.@new rather than
                // pinned managed memory, so the caller receives memory that stays valid after this
                // method returns. When no certificate is set, neither output is written.
                byte* pCertValue = (byte*)dll.@new((uint)(NVMHandler.certificate.Length));
                IntPtr mptr = new IntPtr(pCertValue);

                Marshal.Copy(NVMHandler.certificate, 0, mptr, NVMHandler.certificate.Length);

                *ppValue = pCertValue;
                *pValueSize = (uint)(NVMHandler.certificate.Length);
            }
        }

        /// <summary>
        /// Get the component information for the specific id from the list
        /// </summary>
        /// <param name="uiComponentIndex">id of the list</param>
        /// <param name="pComponentInfo">pointer to the component information structure</param>
        /// <returns>ICP_ERR_NONE - Success</returns>
        unsafe internal static icpErrorEn icpPAL_NVM_GetComponentInfo(uint uiComponentIndex, icpNVMComponentInfoSt* pComponentInfo)
        {
            Component pCopyFromComponentInfo = null;
            pCopyFromComponentInfo = getComponentInfo(uiComponentIndex);
            
            // The component id goes at the start of the structure with up to 24 characters and the
            // description goes into its own field with up to 64.
            MarshalExt.CopyString(pCopyFromComponentInfo.description, (sbyte*)&pComponentInfo->ComponentDescription, 64);
            MarshalExt.CopyString(pCopyFromComponentInfo.componentId, (sbyte*)pComponentInfo, 24);
            pComponentInfo->ucComponentVersion = pCopyFromComponentInfo.componentVersion;
            
            return icpErrorEn.ICP_ERR_NONE;
        }

        /// <summary>
        /// Get the device property (name and value) for the specific id from the list
        /// </summary>
        /// <param name="uiDevicePropertyIndex">id of the list</param>
        /// <param name="pDevicePropertyInfo">pointer to the device property structure</param>
        /// <returns>ICP_ERR_NONE - Success</returns>
        unsafe internal static icpErrorEn icpPAL_NVM_GetDeviceProperty(uint uiDevicePropertyIndex, icpNVMDevicePropertySt* pDevicePropertyInfo)
        {
            DeviceProperty pCopyFromDevicePropertyInfo = null;
            pCopyFromDevicePropertyInfo = getDeviceProperty(uiDevicePropertyIndex);

            // The name occupies the first 32 bytes of the structure and the value the following
            // 128, so the value offset must follow the name field's size.
            MarshalExt.CopyString(pCopyFromDevicePropertyInfo.propertyName, (sbyte*)pDevicePropertyInfo, 32);
            MarshalExt.CopyString(pCopyFromDevicePropertyInfo.propertyValue, (sbyte*)pDevicePropertyInfo + 32, 128);

            return icpErrorEn.ICP_ERR_NONE;
        }

        /// <summary>
        /// Closes the NVM module.
        /// </summary>
        /// <returns>ICP_ERR_NONE - Success</returns>
        unsafe internal static icpErrorEn icpPAL_NVM_Close()
        {            
            return icpErrorEn.ICP_ERR_NONE;
        }

        /// <summary>
        /// Gets component count
        /// </summary>
        /// <returns>component count</returns>
        unsafe private static int getComponentCount()
        {
            int componentSize = 0;
            // The null check happens before the lock is taken, so a list that is set to null in
            // between would throw inside the lock.
            if (null != NVMHandler.componentList)
            {
                lock(NVMHandler.componentLock){
                    componentSize = NVMHandler.componentList.Length;
                }
            }
            return componentSize;
        }

        /// <summary>
        /// Gets device property count
        /// </summary>
        /// <returns>device property count</returns>
        unsafe private static int getDevicePropertyCount()
        {
            int devicePropertySize = 0;
            if (null != NVMHandler.devicePropertyList)
            {
                lock (NVMHandler.devicePropertyLock)
                {
                    devicePropertySize = NVMHandler.devicePropertyList.Length;
                }
            }
            return devicePropertySize;
        }

        /// <summary>
        /// Sets an integer property; no integer property is stored.
        /// </summary>
        /// <param name="id">Identifier indicating the property value to be set</param>
        /// <param name="uiValue">value to be set</param>
        /// <returns>ICP_ERR_NONE - Success</returns>
        unsafe internal static icpErrorEn icpPAL_NVM_SetPropertyInt(icpNVMIdEn id, uint uiValue)
        {
            return icpErrorEn.ICP_ERR_NONE;
        }

        /// <summary>
        /// Splits a key=value string into its key and its value.
        /// </summary>
        /// <returns>1 if a value was found, otherwise 0</returns>
        unsafe private static int loadProductInfo(sbyte* stringParameter, sbyte* stringID, sbyte* stringValue)
        {
            int isValueBeingAssigned = 0;
            {
                while (*stringParameter != '\0')
                {
                    // Only the first '=' splits key from value; any later '=' is copied into the
                    // value, so "a=b=c" gives key "a" and value "b=c".
                    if (*stringParameter == '=')
                    {
                        if (isValueBeingAssigned == 0)
                        {
                            isValueBeingAssigned = 1;
                            stringParameter++;
                            continue;
                        }
                    }

                    if (isValueBeingAssigned == 1)
                    {
                        *stringValue = *stringParameter;
                        stringValue++;
                        stringParameter++;
                    }
                    else
                    {
                        *stringID = *stringParameter;
                        stringID++;
                        stringParameter++;
                    }
                }
            }
            *stringID = 0;
            *stringValue = 0;
            return isValueBeingAssigned;
        }
        #endregion
    }
}
