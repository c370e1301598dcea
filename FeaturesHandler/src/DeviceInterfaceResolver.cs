/*
 * Maps a device to the interface names it supports, keyed by the device name joined to its
 * version. Nine fixed lists of such keys each pair with one comma-separated interface string.
 * GetDeviceInterfaces builds the key, finds the first list that contains it, and splits that
 * list's string into trimmed names. A device found in no list gets an empty list. The class holds
 * only read-only lookup data after static initialization, so calls share no changing state.
 */
using CommLayer;
using FeatureGenerics.DataHandler;
using FeaturesHandler.FileHandler;
using FeaturesHandler.MasterFeatureHandler;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// This class contains device infomartion and their supported features.
/// </summary>
internal static class DeviceInterfaceResolver
{
    /// <summary>
    /// Each constant is a comma-separated list of interface names, and the names come back in the
    /// order written here. A constant with one name, such as INTERFACE_2, yields a one-element
    /// list.
    /// </summary>
    private const string INTERFACE_1 = "DALI,TouchAndDim";
    private const string INTERFACE_2 = "DALI";
    private const string INTERFACE_3 = "Dynadimmer";
    private const string INTERFACE_4 = "Dynadimmer,MinDimLevel1To10V";
    private const string INTERFACE_5 = "AmpDim,Dynadimmer,CodedMains,Lineswitch,DALI";
    private const string INTERFACE_6 = "Dynadimmer,DALI,Lineswitch,AmpDim";
    private const string INTERFACE_7 = "DALI,Dynadimmer,AmpDim,MinDimLevel1To10V";
    private const string INTERFACE_8 = "Dynadimmer,DALI,AmpDim";
    private const string INTERFACE_9 = "DALI,Dynadimmer,AmpDim,Lineswitch";

    /// <summary>
    /// Each entry must equal the whole key exactly, version included, so
    /// "LC6LVS0350I-AAA-CAA-B5.9.9" and "LC6LVS0350I-AAA-CAA-B5.9" are separate devices.
    /// </summary>
    private static readonly List<string> _interface1Devices = new List<string>
    {
        //LC3LVSO350I-AAA-CAA-B
        "LC3LVSO350I-AAA-CAA-B5.9",
        //LC6LVS0350I-AAA-CAA-B
        "LC6LVS0350I-AAA-CAA-B5.9",
        //LC6LVS0350I-AAA-CAA-B
        "LC6LVS0350I-AAA-CAA-B5.9.9",
        //LC9PS0350I-AAA-CAA-B
        "LC9PS0350I-AAA-CAA-B7.9",
        //LC6LVS0350I-AAA-CAA-B
        "LC6LVS0350I-AAA-CAA-B6.9",
        //LC6LVS0350I-AAA-CAA-B
        "LC6LVS0350I-AAA-CAA-B7.7",
        //LC6LVS0700I-AAA-CAA-B
        "LC6LVS0700I-AAA-CAA-B6.7",
        //LC9PS0350I-AAA-CAA-B
        "LC9PS0350I-AAA-CAA-B6.7",
        //LC9PS0350I-AAA-CAA-B
        "LC9PS0350I-AAA-CAA-B6.3",
        //LC3LVS0350I-AAA-CAA-B
        "LC3LVS0350I-AAA-CAA-B6.3",
        //LC3LVS0700I-AAA-CAA-B
        "LC3LVS0700I-AAA-CAA-B6.3",
        //LC6LVS0350I-AAA-CAA-B
        "LC6LVS0350I-AAA-CAA-B5.7",
        //LC6LVS0350I-AAA-CAA-B
        "LC6LVS0350I-AAA-CAA-B6.3",
        //LC3LVSO350I-AAA-CAA-B
        "LC3LVSO350I-AAA-CAA-B6.2",
        //LC6LVS0350I-AAA-CAA-B
        "LC6LVS0350I-AAA-CAA-B5.2"
    };

    private static readonly List<string> _interface2Devices = new List<string>
    {
        //LC9PS0700I-AAA-CAA-B
        "LC9PS0700I-AAA-CAA-B7.1",
        //LC9PS0700I-AAA-CAA-B
        "LC9PS0700I-AAA-CAA-B6.1"
    };

    /// <summary>
    /// The same device name can sit in several lists under different versions, so the version
    /// decides the interfaces. For example, LC9LVSW3500I-AAA-CAA-D with version 7.1 is found here
    /// (Dynadimmer only), with 6.6 in list 6, and with 5.7 in list 7.
    /// </summary>
    private static readonly List<string> _interface3Devices = new List<string>
    {
        //LC9LVSW3500I-AAA-CAA-D
        "LC9LVSW3500I-AAA-CAA-D7.1",
        //LC3LVSW3500I-AAA-EAA-D
        "LC3LVSW3500I-AAA-EAA-D6.7",
        //LC3LVSW3500I-AAA-CAA-D
        "LC3LVSW3500I-AAA-CAA-D6.1",
        //LC3LVSW3500I-AAA-CAA-D
        "LC3LVSW3500I-AAA-CAA-D5.1"
    };

    private static readonly List<string> _interface4Devices = new List<string>
    {
        //LC7LVSW4000I-AAB-BAA-A
        "LC7LVSW4000I-AAB-BAA-A6.1",
        //LC7LVSW4000I-AAB-BAA-A
        "LC7LVSW4000I-AAB-BAA-A6.2",
        //LC7LVSW4000I-AAB-BAA-A
        "LC7LVSW4000I-AAB-BAA-A6.3",
        //LC7LVSW4000I-AAB-BAA-A
        "LC7LVSW4000I-AAB-BAA-A5.1"
    };

    private static readonly List<string> _interface5Devices = new List<string>
    {
        //W3BV-20LED-350I-10-CA-LSN60-1500mA-XAAAAAAAA-A
        "W3BV-20LED-350I-10-CA-LSN60-1500mA-XAAAAAAAA-A6.3",
        //W3BV-20LED-350I-10-CA-LSN60-1500mA-XAAAAAAAA-A
        "W3BV-20LED-350I-10-CA-LSN60-1500mA-XAAAAAAAA-A6.2"
    };

    private static readonly List<string> _interface6Devices = new List<string>
    {
        //LC7LVS6500I-AAA-AAA-D
        "LC7LVS6500I-AAA-AAA-D7.9",
        //LC7LVS4000I-AAB-CAA-A
        "LC7LVS4000I-AAB-CAA-A7.9",
        //LC7LVS2000I-AAA-BAA-D
        "LC7LVS2000I-AAA-BAA-D7.8",
        //LC7LVS1000I-AAA-BAA-D
        "LC7LVS1000I-AAA-BAA-D7.8",
        //LC7LVS3500I-AAA-CAA-D
        "LC7LVS3500I-AAA-CAA-D7.8",
        //LC7LVS2000I-AAA-BAA-D
        "LC7LVS2000I-AAA-BAA-D7.7",
        //LC7LVS1000I-AAA-BAA-D
        "LC7LVS1000I-AAA-BAA-D7.7",
        //LC7LVS3500I-AAA-CAA-D
        "LC7LVS3500I-AAA-CAA-D7.7",
        //LC7LVS4000I-AAB-CAA-B
        "LC7LVS4000I-AAB-CAA-B7",
        //LC7LVS2000I-AAA-BAA-D
        "LC7LVS2000I-AAA-BAA-D7",
        //LC7LVS1000I-AAA-BAA-D
        "LC7LVS1000I-AAA-BAA-D7",
        //LC7LVS3500I-AAA-CAA-D
        "LC7LVS3500I-AAA-CAA-D7",
        //LC7LVS4000I-AAB-CAA-A
        "LC7LVS4000I-AAB-CAA-A7",
        //LC7LVS2000I-AAA-BAA-D
        "LC7LVS2000I-AAA-BAA-D6.9",
        //LC7LVS2000I-AAA-BAA-D
        "LC7LVS2000I-AAA-BAA-D6.8",
        //LC7LVS1000I-AAA-BAA-D
        "LC7LVS1000I-AAA-BAA-D6.8",
        //LC7LVS1000I-AAA-BAA-D
        "LC7LVS1000I-AAA-BAA-D6.7",
        //LC7LVS3500I-AAA-CAA-D
        "LC7LVS3500I-AAA-CAA-D6.9",
        //LC7LVS3500I-AAA-CAA-D
        "LC7LVS3500I-AAA-CAA-D6.8",
        //LC7LVS6500I-AAA-AAA-D
        "LC7LVS6500I-AAA-AAA-D6.9",
        //LC7LVS6500I-AAA-AAA-D
        "LC7LVS6500I-AAA-AAA-D6.7",
        //LC4LVSW2000I-AAA-BAA-D
        "LC4LVSW2000I-AAA-BAA-D6.7",
        //LC3LVSW2000I-AAA-BAA-D
        "LC3LVSW2000I-AAA-BAA-D6.7",
        //LC9LVSW3500I-AAA-CAA-D
        "LC9LVSW3500I-AAA-CAA-D6.6",
        //LC3LVSW2000I-AAA-BAA-D
        "LC3LVSW2000I-AAA-BAA-D6.6",
        //LC3LVSW1000I-AAA-CAA-D
        "LC3LVSW1000I-AAA-CAA-D6.6",
        //LC4LVSW2000I-AAA-BAA-D
        "LC4LVSW2000I-AAA-BAA-D6.3",
        //LC3LVSW2000I-AAA-BAA-D
        "LC3LVSW2000I-AAA-BAA-D6.3",
        //LC3LVSW2000I-AAA-BAA-D
        "LC3LVSW2000I-AAA-BAA-D5.3",
        //LC9LVSW6500I-AAA-AAA-D
        "LC9LVSW6500I-AAA-AAA-D3.3",
        //LC3LVSW2000I-AAA-BAA-D
        "LC3LVSW2000I-AAA-BAA-D3.3",
        //LC3LVSW1000I-AAA-CAA-D
        "LC3LVSW1000I-AAA-CAA-D3.3",
        //LC3LVSW6500I-AAA-AAA-D
        "LC3LVSW6500I-AAA-AAA-D3.3"
    };

    private static readonly List<string> _interface7Devices = new List<string>
    {
        //LC9LVSW3500I-AAA-CAA-D
        "LC9LVSW3500I-AAA-CAA-D5.7",
        //LC3LVSW3500I-AAA-CAA-D
        "LC3LVSW3500I-AAA-CAA-D5.7",
        //LC3LVSW6500I-AAA-AAA-D
        "LC3LVSW6500I-AAA-AAA-D5.4"
    };

    private static readonly List<string> _interface8Devices = new List<string>
    {
        //W3BV-10LED-350I-10-CA-LSN60-1500mA-XAAA-AAA
        "W3BV-10LED-350I-10-CA-LSN60-1500mA-XAAA-AAA5.3"
    };

    /// <summary>
    /// Versions here can have three parts, such as 6.8.5, and they match only as the full text.
    /// </summary>
    private static readonly List<string> _interface9Devices = new List<string>
    {
        //LC6F0300I-AAA-CAA-B
        "LC6F0300I-AAA-CAA-B7.9",
        //LC4LVSW2000I-AAA-BAA-B
        "LC4LVSW2000I-AAA-BAA-B6.8.5",
        //LC4LVSW2000I-AAA-BAA-B
        "LC4LVSW2000I-AAA-BAA-B6.6.5"
    };

    /// <summary>
    /// This will create a list of interface.
    /// </summary>
    /// <param name="deviceInfo">Device information object.</param>
    /// <returns>Returns a list of interface which includes in interface string.</returns
    internal static List<string> GetDeviceInterfaces(DeviceInfo deviceInfo)
    {
        var deviceInterfacesText = string.Empty;
        // A new list is built on every call, so a caller can change the result without touching
        // the lookup data.
        var devicesInterfaceList = new List<string>();

        // The key is plain string concatenation with Constants.SPACE_OPERATOR between name and
        // version. Contains compares it to each entry with ordinary case-sensitive string
        // equality. A null deviceInfo throws here, while a null name or version is joined as empty
        // text.
        var key = deviceInfo.DeviceName + Constants.SPACE_OPERATOR + deviceInfo.DeviceVersion;

        // The lists are tested in order from 1 to 9 and the first hit wins. A key added to two
        // lists would therefore take the interfaces of the lower-numbered one. Each Contains is a
        // linear scan of its list.
        if (_interface1Devices.Contains(key))
        {
            deviceInterfacesText = INTERFACE_1;
        }
        else if (_interface2Devices.Contains(key))
        {
            deviceInterfacesText = INTERFACE_2;
        }
        else if (_interface3Devices.Contains(key))
        {
            deviceInterfacesText = INTERFACE_3;
        }
        else if (_interface4Devices.Contains(key))
        {
            deviceInterfacesText = INTERFACE_4;
        }
        else if (_interface5Devices.Contains(key))
        {
            deviceInterfacesText = INTERFACE_5;
        }
        else if (_interface6Devices.Contains(key))
        {
            deviceInterfacesText = INTERFACE_6;
        }
        else if (_interface7Devices.Contains(key))
        {
            deviceInterfacesText = INTERFACE_7;
        }
        else if (_interface8Devices.Contains(key))
        {
            deviceInterfacesText = INTERFACE_8;
        }
        else if (_interface9Devices.Contains(key))
        {
            deviceInterfacesText = INTERFACE_9;
        }

        // An unmatched key leaves the text empty, which skips the split and returns an empty list
        // rather than null.
        if (!string.IsNullOrEmpty(deviceInterfacesText))
        {
            // Splitting on the comma gives one entry per interface name. For example, INTERFACE_4
            // yields "Dynadimmer" and "MinDimLevel1To10V".
            foreach (var interfaceValue in deviceInterfacesText.Split(Convert.ToChar(Constants.COMMA)).ToList())
            {
                // Trim removes spaces around a name, so a space written after a comma in an
                // interface constant would not end up in the result.
                devicesInterfaceList.Add(interfaceValue.Trim());
            }
        }

        return devicesInterfaceList;
    }
}
