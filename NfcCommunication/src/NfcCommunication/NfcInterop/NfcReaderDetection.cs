using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NfcCommunication.NfcInterop
{
    /// <summary>
    /// Lists the readers the native reader library reports. When any reader is found, the
    /// automatic choice heads the list.
    /// </summary>
    internal static class NfcReaderDetection
    {
        private static readonly string[] SupportedReaderNames =
        {
            NfcMessageStrings.ZentevikLCN9610HardwareName,
            NfcMessageStrings.ZentevikLCN9620HardwareName,
            NfcMessageStrings.ZentevikLCN9630HardwareName
        };

        /// <param name="useSupportedReadersOnly">Lists only readers with a supported hardware name.</param>
        internal static List<NfcReader> GetConnectedReaders(bool useSupportedReadersOnly)
        {
            var readers = new List<NfcReader>();
            var name = new StringBuilder(64);
            var uniqueId = new StringBuilder(64);

            for (int index = 0; (NfcResult)NfcNativeApi.GetReaderInfo(index, name, uniqueId) == NfcResult.Ok; index++)
            {
                if (useSupportedReadersOnly && !SupportedReaderNames.Contains(name.ToString()))
                    continue;

                readers.Add(new NfcReader { ReaderName = name.ToString(), UniqueId = uniqueId.ToString(), Type = ReaderType.CR95HF });
            }

            if (readers.Any())
                readers.Insert(0, new NfcReader { ReaderName = NfcMessageStrings.Autoconnect, UniqueId = string.Empty, Type = ReaderType.Autoconnect });

            return readers;
        }
    }
}
