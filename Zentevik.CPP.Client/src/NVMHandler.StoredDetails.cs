using System;
using System.Collections.Generic;
using static Zentevik.CPP.Client.NVMModule;
using System.Threading;

namespace Zentevik.CPP.Client
{
  /// <summary>
  /// Class is responsible for processing data related to Non-volatile memory, contains
  /// methods that will be invoked for synchronization.
  /// </summary>
  internal partial class NVMHandler
  {
    /// <summary>
    /// The lock object used as storage mechanism by the non volatile 
    /// memory handler during read and write operations.
    /// </summary>
    internal static object componentLock = new object();

    /// <summary>
    /// The lock object used as storage mechanism by the non volatile 
    /// memory handler during read and write operations.
    /// </summary>
    internal static object devicePropertyLock = new object();

    /// <summary>
    /// The EUI64 holder.
    /// </summary>
    internal static string eui64;

    /// <summary>
    /// The PIK holder.
    /// </summary>
    internal static byte[] privateKey;

    /// <summary>
    /// The productId holder.
    /// </summary>
    internal static string productId;

    /// <summary>
    /// The country holder.
    /// </summary>
    internal static string country;

    /// <summary>
    /// The language holder.
    /// </summary>
    internal static string language;

    internal static DeviceProperty[] devicePropertyList;

    internal static Component[] componentList;

    internal static string[] dpUrlList;

    internal static ProxyInfo proxyDetails;

    internal static byte[] certificate;

    internal static string boostrapId;

    internal static byte[] bootstrapKey;

    internal static string bootstrapProductId;

    internal static bool isUserSpecificInstallation;

    internal static string appNamespace;

    internal static string kpsNVMPath;

    /// <summary>
    /// Updates the non volatile memory details. Please note the NVM handler will hold the reference to the 
    /// values populated. So updating any values after passing the nvmObj instance will impact the data that is
    /// stored in non volatile memory. Also Note that dynamically allocated lists will be eliminated once
    /// they are used up.
    /// </summary>
    /// <param name="nvmObj">Holds the data to be written into NVM, read from NVM if not valid data is provided</param>
    /// <param name="certificate">The certificate passed, this argument can be null in case of TLS based connections</param>
    internal void UpdateNVMDetails(NVMModule nvmObj, Byte[] certificate)
    {
      // Update all the static variables used by the NVM objects.
      if (null != nvmObj)
      {
        // The caller must give a non-null privateKey, otherwise this line throws.
        int privateKeySize = nvmObj.privateKey.Length;

        NVMHandler.boostrapId = nvmObj.eui64;

        // bootstrapKey gets its own copy of the key bytes, while privateKey below keeps the
        // caller's array, so later changes to that array show up there.
        bootstrapKey = new byte[privateKeySize];

        for (int i = 0; i < privateKeySize; i++)
        {
          bootstrapKey[i] = nvmObj.privateKey[i];
        }

        bootstrapProductId = nvmObj.productId;
        isUserSpecificInstallation = false;

        NVMHandler.kpsNVMPath = nvmObj.kpsNVMPath;

        NVMHandler.eui64 = nvmObj.eui64;
        NVMHandler.privateKey = nvmObj.privateKey;
        NVMHandler.productId = nvmObj.productId;
        NVMHandler.country = nvmObj.country;
        NVMHandler.language = nvmObj.language;

        // A null list keeps the list already stored rather than clearing it.
        if (null != nvmObj.devicePropertyList)
        {
          NVMHandler.devicePropertyList = nvmObj.devicePropertyList.ToArray();
        }

        if (null != nvmObj.componentList)
        {
          NVMHandler.componentList = nvmObj.componentList.ToArray();
        }

        if (null != nvmObj.dpUrlList)
        {
          NVMHandler.dpUrlList = nvmObj.dpUrlList.ToArray();
        }

        NVMHandler.proxyDetails = nvmObj.proxyDetails;
        NVMHandler.certificate = certificate;
      }
    }
    /// <summary>
    /// This function call from CSharp wrapper to store the component information in static variable.
    /// </summary>
    /// <param name="componentInfo">The component details to be stored as a part of static copy.</param>
    internal void UpdateComponentDetails(List<Component> componentInfo)
    {
      bool lockTaken = false;
      try
      {
        // The lock fields are static readonly in use and never null, so the lock is always taken.
        if (null != componentLock)
        {
          Monitor.Enter(NVMHandler.componentLock);
          lockTaken = true;
        }

        if (lockTaken)
        {
          // A null list leaves the stored components unchanged.
          if (null != componentInfo)
          {
            NVMHandler.componentList = componentInfo.ToArray();
          }

          // Exit is not in a finally block, so an exception between Enter and Exit leaves the lock
          // held.
          if (lockTaken && componentLock != null)
          {
            Monitor.Exit(NVMHandler.componentLock);
          }
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// This function call from CSharp wrapper to store the device property information in static variable.
    /// </summary>
    /// <param name="devicePropertyInfo">The device property details to be stored as a part of static copy.</param>
    internal void UpdateDeviceProperties(List<DeviceProperty> devicePropertyInfo)
    {
      bool lockTaken = false;
      try
      {
        if (null != devicePropertyLock)
        {
          Monitor.Enter(NVMHandler.devicePropertyLock);
          lockTaken = true;
        }

        if (lockTaken)
        {
          if (null != devicePropertyInfo)
          {
            // ToArray takes a snapshot, so later changes to the caller's list have no effect.
            NVMHandler.devicePropertyList = devicePropertyInfo.ToArray();
          }

          if (lockTaken && devicePropertyLock != null)
          {
            Monitor.Exit(NVMHandler.devicePropertyLock);
          }
        }
      }
      catch (Exception)
      {
      }
    }
  }
}
