/*
 * Identifies a device node by reading bytes from device memory banks through the communication
 * module, then fills in the node's name, version, family fields and state. UpdateNodeInfo first
 * probes the outdoor identification bank. A successful probe routes to RetrieveOutdoor, which
 * decodes identification and version text. Otherwise RetrieveIndoor reads family, subfamily,
 * version and revision bytes from bank 0 plus an input selector byte, and the GetName overloads
 * turn them into a model name. If any checked read fails in either path, the node is renamed
 * "Indoor unit" and marked UnknownDevice.
 */
using DaliCommunicationModule;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Text;

internal static class DaliDeviceIdentifier
{
    /// <summary>
    /// Memory bank 0, which holds every identification byte read by RetrieveIndoor.
    /// </summary>
    private static ushort DALIMB0 = 0;
    private static byte FAMILY_TYPE_ADDRESS = (byte)ConstantTable.td(75);
    private static byte FAMILY_SUB_TYPE_ADDRESS = (byte)ConstantTable.td(76);
    private static byte VERSION_MAJOR_ADDRESS = (byte)ConstantTable.td(77);
    private static byte VERSION_MINOR_ADDRESS = (byte)ConstantTable.td(10);
    private static byte REVISION_ADDRESS = (byte)ConstantTable.td(94);

    // Outdoor identification
    private static ushort OUTDOOR_IDENTIFICATION_MB = (ushort)ConstantTable.td(96);
    /// <summary>
    /// IsOutdoorUnit probes this offset with a one-byte read; the byte's value is never inspected.
    /// </summary>
    private static byte OUTDOOR_PRESENT_OFFSET = 0;
    /// <summary>
    /// Outdoor identification text starts at offset 3 of the outdoor bank. Its length and the
    /// version text's position come from the constant table.
    /// </summary>
    private static byte OUTDOOR_IDENTIFICATION_MB_OFFSET = 3;
    private static byte OUTDOOR_IDENTIFICATION_MB_LENGTH = (byte)ConstantTable.td(10);
    private static byte OUTDOOR_VERSION_MB_OFFSET = (byte)ConstantTable.td(97);
    private static byte OUTDOOR_VERSION_MB_LENGTH = (byte)ConstantTable.td(12);

    // Input selector
    private const ushort INPUT_SELECTOR_MB = 0xCFCC;
    /// <summary>
    /// This input selector byte lets GetName(version, inputSelect) split some firmware versions
    /// into two different models.
    /// </summary>
    private const byte INPUT_SELECTOR_ADDRESS = 0x04;

    /// <summary>
    /// Expects node.Address to be a DaliAddress. Otherwise the 'as' cast yields null and reading
    /// .Address throws a NullReferenceException.
    /// </summary>
    public static void UpdateNodeInfo(DeviceNode node, IDaliCommunicationModule comm)
    {
        byte shortAddress = (node.Address as DaliAddress).Address;
        if (IsOutdoorUnit(shortAddress, comm)) { RetrieveOutdoor(node, comm); } else { RetrieveIndoor(node, comm); }
    }
    private static bool IsOutdoorUnit(byte shortAddress, IDaliCommunicationModule comm)
    {
        // Only the Result of this read is used; the byte itself is never examined.
        CommunicationData data = comm.Read(shortAddress, OUTDOOR_IDENTIFICATION_MB, OUTDOOR_PRESENT_OFFSET, 1);
        // Only a successful one-byte read from the outdoor identification bank marks an outdoor
        // unit. Any other result, including a failed read on an indoor unit, sends the node down
        // the indoor path.
        return data.Result == CommunicationResult.Success;
    }

    private static void RetrieveIndoor(DeviceNode node, IDaliCommunicationModule comm)
    {
        byte shortAddress = (node.Address as DaliAddress).Address;
        bool success = true;

        // Each read's Data[0] is taken before its Result is checked. Success is accumulated with
        // &&, so one failed read keeps it false for all later reads.
        CommunicationData recData = comm.Read(shortAddress, DALIMB0, FAMILY_TYPE_ADDRESS, 1);
        int familyType = recData.Data[0];
        success = success && recData.Result == CommunicationResult.Success;

        recData = comm.Read(shortAddress, DALIMB0, FAMILY_SUB_TYPE_ADDRESS, 1);
        int subFamilyType = recData.Data[0];
        success = success && recData.Result == CommunicationResult.Success;

        recData = comm.Read(shortAddress, DALIMB0, VERSION_MAJOR_ADDRESS, 1);
        int majorVersion = recData.Data[0];
        success = success && recData.Result == CommunicationResult.Success;

        recData = comm.Read(shortAddress, DALIMB0, VERSION_MINOR_ADDRESS, 1);
        int minorVersion = recData.Data[0];
        success = success && recData.Result == CommunicationResult.Success;

        recData = comm.Read(shortAddress, DALIMB0, REVISION_ADDRESS, 4);
        // Each of the four revision bytes is cast straight to a char. For example, bytes 0x41 0x42
        // 0x43 0x44 give "ABCD".
        string revision = string.Empty + (char)recData.Data[0] + (char)recData.Data[1] + (char)recData.Data[2] + (char)recData.Data[3];
        success = success && recData.Result == CommunicationResult.Success;

        // The full "major.minor.revision" string is used only for name matching; node.Version
        // keeps just "major.minor", e.g. "1.0".
        string version = $"{majorVersion}.{minorVersion}.{revision}";
        node.Version = $"{majorVersion}.{minorVersion}";

        // The input selector read is not checked and does not affect success.
        recData = comm.Read(shortAddress, INPUT_SELECTOR_MB, INPUT_SELECTOR_ADDRESS, 1);
        int inputSelect = recData.Data[0];

        (node.NodeInfo as DaliNodeInfo).FamilyType = familyType;
        (node.NodeInfo as DaliNodeInfo).SubFamilyType = subFamilyType;
        // The name is assigned before the success check, so a failure on the next lines overwrites
        // it.
        node.Name = GetName(familyType, subFamilyType, version, inputSelect);

        // On failure the fallback name and UnknownDevice state replace the result, but FamilyType,
        // SubFamilyType and Version keep the values just read.
        if (!success)
        {
            node.Name = "Indoor unit";
            node.State = NetworkState.UnknownDevice;
        }
    }

    private static void RetrieveOutdoor(DeviceNode node, IDaliCommunicationModule comm)
    {
        bool success = true;
        byte shortAddress = (node.Address as DaliAddress).Address;

        // Both outdoor reads target the same identification bank, at different offsets and lengths
        // taken from the constant table.
        CommunicationData data = comm.Read(shortAddress, OUTDOOR_IDENTIFICATION_MB, OUTDOOR_IDENTIFICATION_MB_OFFSET, OUTDOOR_IDENTIFICATION_MB_LENGTH);
        // Bytes are decoded with Encoding.Default, and every occurrence of "Download only:" is
        // removed before ProcessName shortens known module names.
        var name = Encoding.Default.GetString(data.Data).Replace("Download only:", string.Empty);
        name = ProcessName(name);
        success = success && data.Result == CommunicationResult.Success;

        data = comm.Read(shortAddress, OUTDOOR_IDENTIFICATION_MB, OUTDOOR_VERSION_MB_OFFSET, OUTDOOR_VERSION_MB_LENGTH);
        string version = Encoding.Default.GetString(data.Data);
        success = success && data.Result == CommunicationResult.Success;

        node.Version = version;
        // No separator is added; a processed name of "T-REC" yields "OutdoorT-REC".
        node.Name = "Outdoor" + name;

        // A failed read of either text gives the same fallback as the indoor path, "Indoor unit"
        // with UnknownDevice. The decoded version text stays in node.Version.
        if (!success)
        {
            node.Name = "Indoor unit";
            node.State = NetworkState.UnknownDevice;
        }
    }

    /// <summary>
    /// Family 0 with subfamily 1 gives "MVHR", and with subfamily 2 the name comes from a version
    /// lookup. Family 1 uses the subfamily lookup. Any other combination keeps "Indoor unit".
    /// </summary>
    private static string GetName(int familyType, int subFamilyType, string version, int inputSelect)
    {
        var name = "Indoor unit";

        switch (familyType)
        {
            case 0:
                if (subFamilyType == 1)
                {
                    name = "MVHR";
                }
                else if (subFamilyType == 2)
                {
                    name = GetName(version, inputSelect);
                }
                break;
            case 1:
                name = GetName(subFamilyType);
                break;
        }

        return name;
    }
    /// <summary>
    /// Subfamilies 3, 4 and 5 map to D1, D2 and D5. A value equal to td(12) maps to D6, and every
    /// other value falls through to "Kyushu".
    /// </summary>
    private static string GetName(int subFamilyType)
    {
        string retVal;
        switch (subFamilyType)
        {
            case 0x03:
                retVal = "D1";
                break;
            case 0x04:
                retVal = "D2";
                break;
            case 0x05:
                retVal = "D5";
                break;
            default:
                if (subFamilyType == ConstantTable.td(12))
                {
                    retVal = "D6";
                }
                else
                {
                    retVal = "Kyushu";
                }
                break;
        }

        return retVal;
    }
    /// <summary>
    /// Branches are tested top to bottom with exact, case-sensitive string comparison, and the
    /// first match wins. For example, "1.0.3" matches "MVP2", while "1.0.30" skips ahead to a later
    /// branch.
    /// </summary>
    private static string GetName(string version, int inputSelect)
    {
        string retVal;
        if (version.Equals("1.1.0") || version.Equals("1.0.0") || version.Equals(StringLookup.ta(18893)) || version.Equals(StringLookup.ta(18887)) || version.Equals(StringLookup.ta(18905)))
        {
            retVal = "Elec. Box R.T.";
        }
        else if (version.Equals("1.1.2") || version.Equals("1.0.1"))
        {
            retVal = "Elec. Box #9";
        }
        else if (version.Equals("1.1.3") || version.Equals("1.0.3"))
        {
            retVal = "MVP2";
        }
        else if (version.Equals("1.1.4") || version.Equals("1.0.4"))
        {
            retVal = "JP-Sale";
        }
        else if (version.Equals("1.1.5") || version.Equals("1.0.5"))
        {
            retVal = "Japan hidden developer";
        }
        else if (version.Equals("1.0.17"))
        {
            // Version "1.0.17" depends on the input selector: a byte equal to td(25) gives the
            // MW3810 model, and any other value gives the GIRA variant.
            if (inputSelect == ConstantTable.td(25))
            {
                { retVal = "T-BOX (Handheld MW3810)"; }
            }
            else
            {
                { retVal = "GIRA T-BOX (Handheld MW3625-2)"; }
            }
        }
        else if (version.Equals(StringLookup.ta(19168)) || version.Equals(StringLookup.ta(19194)))
        {
            retVal = "GIRA T-BOX (Handheld MW3625-2)";
        }
        else if (version.Equals("1.0.31"))
        {
            // Versions "1.0.31" and "1.0.19" split on td(25) in the same way as "1.0.17".
            if (inputSelect == ConstantTable.td(25))
            {
                retVal = "ALB-240D-QCA";
            }
            else
            {
                retVal = "ALB-240D-E/R";
            }
        }
        else if (version.Equals("1.0.32") || version.Equals("1.0.34") || version.Equals("1.0.36"))
        {
            retVal = "ALB-240D-E/R";
        }
        else if (version.Equals("1.0.18"))
        {
            retVal = "JP-Sale MWP3905R2S2";
        }
        else if (version.Equals("1.0.19"))
        {
            if (inputSelect == ConstantTable.td(25))
            {
                retVal = "ALB-240DJP-QCA";
            }
            else
            {
                retVal = "ALB-240D-E";
            }
        }
        else if (version.Equals(StringLookup.ta(19426)) || version.Equals(StringLookup.ta(19444)) || version.Equals(StringLookup.ta(19214)))
        {
            retVal = "ALB-240D-E";
        }
        else if (version.Equals(StringLookup.ta(19200)))
        {
            retVal = StringLookup.ta(19227);
        }
        else if (version.Equals("1.0.24") || version.Equals("1.0.26") || version.Equals("1.0.27") || version.Equals("1.0.28") || version.Equals("1.0.29") || version.Equals("1.0.30") || version.Equals("1.0.33") || version.Equals(StringLookup.ta(19312)) || version.Equals(StringLookup.ta(21642)))
        {
            retVal = StringLookup.ta(21660);
        }
        else
        {
            // Any version not listed, including one built from unprintable revision bytes, ends
            // here.
            retVal = "Unknown indoor unit";
        }

        return retVal;
    }

    /// <summary>
    /// Replaces each known full module name found anywhere in the text with its short form. Text
    /// that matches no key passes through unchanged.
    /// </summary>
    private static string ProcessName(string input)
    {
        var retVal = input;
        // Dictionary.Add throws ArgumentException on a duplicate key, so every key added below
        // must stay distinct.
        var translations = new Dictionary<string, string>();
        translations.Add("TSTAT8 (169001)", "T-REC");
        translations.Add("TSTAT8-ICS29 (169003)", "T-REC-ICS");
        translations.Add("BCM23/38 (168013)", "BCM");
        translations.Add("MD30/70 (168011)", "MD30/70");
        translations.Add("Kyushu-sale (169002)", "Kyushu");
        translations.Add(StringLookup.ta(21624), StringLookup.ta(21617));
        translations.Add(StringLookup.ta(21561), StringLookup.ta(21559));
        translations.Add(StringLookup.ta(21533), StringLookup.ta(21528));
        translations.Add(StringLookup.ta(21527), StringLookup.ta(21551));
        translations.Add(StringLookup.ta(21582), StringLookup.ta(21574));

        foreach (var translate in translations)
        {
            retVal = retVal.Replace(translate.Key, translate.Value);
        }
        return retVal;
    }
}
