using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Class which offers some methods to read Diagnostics values from a driver.
    /// </summary>
    [Obsolete("Do not use anymore, just for existing old network.")]
    public class DiagnosticsLegacyReader
    {
        #region Fields

        /// <summary>
        /// used local instead of driver because goal is that the diagnostics should
        /// work also in phase 1!
        /// </summary>
        private readonly IMemoryBankLoader _memoryBankLoader;
        /// <summary>
        /// saves all DiagnosticsValues for refresh within the appearance of a DataChanged-event.
        /// </summary>
        private readonly Dictionary<DcDataKey, DiagnosticsLegacyValue> _keyDictionary;
        /// <summary>
        /// shows how much messages are still in the queue
        /// </summary>
        private int _messageQueueLength;
        #endregion

        #region Events
        /// <summary>
        /// Shows when all Diagnostics are refreshed
        /// </summary>
        public event EventHandler<DataChangedEventArgs> ReadDone;
        #endregion

        /// <summary>
        /// instantiates the reader
        /// </summary>
        /// <param name="memoryBankLoader"></param>
        public DiagnosticsLegacyReader(IMemoryBankLoader memoryBankLoader)
        {
            _memoryBankLoader = memoryBankLoader;
            _keyDictionary = new Dictionary<DcDataKey, DiagnosticsLegacyValue>();
        }

        #region Methods
        /// <summary>
        /// Extracts the needed information from the input string (which is XML!) so we can read the correct values
        /// from the driver afterwards. Note that the input is in reality a .sy file and that it is a raw xml-based
        /// string.
        /// </summary>
        /// <param name="diagnosticsFile"></param>
        /// <returns></returns>
        public IList<DiagnosticsLegacyValue> GetDiagnosticsStructureFromXml(string diagnosticsFile)
        {
            IList<DiagnosticsLegacyValue> values = new List<DiagnosticsLegacyValue>();
            try
            {
                // XDocument.Parse throws on malformed text, and that error is also wrapped by the
                // catch block below.
                XDocument xDoc = XDocument.Parse(diagnosticsFile);

                // Each Diagnosis/Node element becomes exactly one value object. Single() below
                // throws if one of the child tags is missing or repeated inside a node, and the
                // catch block turns that into an XmlException.
                var documentNodes = from nodeDeclarations in xDoc.Descendants("Diagnosis").Elements("Node")
                                    select nodeDeclarations;
                foreach (var documentNode in documentNodes)
                {
                    var memoryBank = (from logBankNodes in documentNode.Descendants("LogicalBankIndex")
                                      select logBankNodes.Value).Single();
                    var displayUnit = (from displayUnitNodes in documentNode.Descendants("Unit")
                                       select displayUnitNodes.Value).Single();
                    var mathOperator = (from mathOperatorNodes in documentNode.Descendants("MathOperator")
                                        select mathOperatorNodes.Value).Single();
                    Int32 tempValue;
                    // we need null as default because at least the Identificator DC does not return an alterationFactor.
                    var alterationFactor = Int32.TryParse((from alterationFactorNodes in documentNode.Descendants("AlterationFactor")
                                                           select alterationFactorNodes.Value).Single(), out tempValue)
                                               ? (int?)tempValue
                                               : null;
                    var nodeChildren = documentNode.Descendants("Diagnosis").ToList();
                    // Exactly one nested Diagnosis element is allowed per node, and its Classname
                    // attribute selects the value type. A missing attribute throws
                    // NullReferenceException, which is reported as a read error.
                    var identityDiagnose = (from identityNodes in documentNode.Descendants("Diagnosis")
                                            select identityNodes.Attribute("Classname").Value).Single();
                    switch (identityDiagnose)
                    {
                        case "CSingularVal":
                            var singleDiagnosticsValue = GetSingleDiagnosticsValue(nodeChildren.Descendants("CSingularVal").Single());
                            singleDiagnosticsValue.MemoryBank = memoryBank;
                            singleDiagnosticsValue.DisplayUnit = displayUnit;
                            singleDiagnosticsValue.MathOperator = mathOperator;
                            singleDiagnosticsValue.AlterationFactor = alterationFactor;

                            values.Add(singleDiagnosticsValue);
                            break;
                        case "CDVBitVal":
                            // bit diagnostic values are just used for info driver phase 1, we have to
                            // do it a little bit different here:
                            var bitCollectionDiagnosticsValue = new BitCollectionDiagnosticsLegacyValue { BitValues = new List<BitSingleDiagnosticsLegacyValue>() };
                            // save the values which are over in this document
                            bitCollectionDiagnosticsValue.MemoryBank = memoryBank;
                            bitCollectionDiagnosticsValue.DisplayUnit = displayUnit;
                            bitCollectionDiagnosticsValue.MathOperator = mathOperator;
                            bitCollectionDiagnosticsValue.AlterationFactor = alterationFactor;
                            var xBitNodes = nodeChildren.Descendants("CDVBitVal").ToList();
                            bitCollectionDiagnosticsValue.SwName = (from swNameNodes in xBitNodes.Descendants("SWName")
                                                                    select swNameNodes.Value).Single();

                            // all single values also have properties ending with "Val":
                            var valueNodes = xBitNodes.Elements("DiagValBase").ToList();
                            foreach (var xValue in valueNodes)
                            {
                                var bitSingleValue = new BitSingleDiagnosticsLegacyValue
                                {
                                    DisplayName = (from nameNodes in xValue.Descendants("ValName")
                                                   select nameNodes.Value).Single(),
                                    DisplayBit = int.Parse((from bitNodes in xValue.Descendants("ValDesc")
                                                            select bitNodes.Value).Single())
                                };
                                bitCollectionDiagnosticsValue.BitValues.Add(bitSingleValue);
                            }

                            values.Add(bitCollectionDiagnosticsValue);
                            break;
                        case "CArrayVal":
                            var listDiagnosticsValue = new ListDiagnosticsLegacyValue();
                            listDiagnosticsValue.MemoryBank = memoryBank;
                            listDiagnosticsValue.DisplayUnit = displayUnit;
                            listDiagnosticsValue.AlterationFactor = alterationFactor;
                            listDiagnosticsValue.MathOperator = mathOperator;
                            var xListNodes = nodeChildren.Descendants("CArrayVal").ToList();
                            listDiagnosticsValue.DisplayName = (from xDisplayNameNode in xListNodes.Descendants("ValName")
                                                                select xDisplayNameNode.Value).Single();
                            listDiagnosticsValue.SwName = (from swNameNodes in xListNodes.Descendants("SWName")
                                                           select swNameNodes.Value).Single();
                            // Only direct ValList children are taken, each text becoming one item
                            // in document order; this order decides which data chunk each item
                            // receives.
                            var listItemNodes = xListNodes.Elements("ValList").ToList();
                            listDiagnosticsValue.ListItems =
                                (from listItem in listItemNodes
                                 // init DriverValue to null and fill with value on refresh operation
                                 select new DiagnosticsLegacyValueListItem { DisplayName = listItem.Value, DriverValue = null }).ToList();
                            values.Add(listDiagnosticsValue);
                            break;
                        default:
                            throw new Exception("Unknown Diagnosis type: " + identityDiagnose);
                    }
                }
            }
            catch (Exception exception)
            {
                // Every parse failure, including an unknown Classname, is rethrown as XmlException
                // carrying only the message; the original exception type and stack trace are lost.
                throw new XmlException("xml reading error: " + exception.Message);
            }
            return values;
        }

        /// <summary>
        /// Parses one element into a single diagnostics value, however not filled
        /// with any driver value (just the information).
        /// </summary>
        /// <param name="singleNode"></param>
        /// <returns></returns>
        private static SingleDiagnosticsLegacyValue GetSingleDiagnosticsValue(XElement singleNode)
        {
            var singleDiagnosticsValue = new SingleDiagnosticsLegacyValue
            {
                DisplayName = (from xDisplayNameNode in singleNode.Descendants("ValName")
                               select xDisplayNameNode.Value).Single(),
                SwName = (from swNameNodes in singleNode.Descendants("SWName")
                          select swNameNodes.Value).Single()
            };
            return singleDiagnosticsValue;
        }

        /// <summary>
        /// Reads a part of the specified array.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="from">From.</param>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">array</exception>
        /// <exception cref="System.ArgumentException"></exception>
        private static IEnumerable<byte> ReadArray(byte[] array, int from, int length)
        {
            if (array == null)
                throw new ArgumentNullException("array", "Array must not be null.");
            if (array.Length == 0)
                throw new ArgumentException("Array has to have entries.");
            // The checks reject empty arrays, start positions outside the array and zero lengths,
            // so callers must never ask for an empty slice.
            if (from < 0 || from >= array.Length)
                throw new ArgumentException("From must be >= 0 and smaller than array length");
            if (length < 1)
                throw new ArgumentException("length must be >= 1");
            if (from + length > array.Length)
                throw new ArgumentException("overflow");
            byte[] work = new byte[length];
            Array.Copy(array, from, work, 0, length);
            return work;
        }

        /// <summary>
        /// Sets the driver value in the lists list items.
        /// </summary>
        /// <param name="listValue">The list value.</param>
        /// <param name="data">The data.</param>
        /// <exception cref="System.ArgumentException">@Count</exception>
        private static void SetDriverValueInListItems(ListDiagnosticsLegacyValue listValue, byte[] data)
        {
            UInt32 value;
            int offset;
            // simple rule: entry length is always the same in a node, but the list may
            // contain more than one entry. divide the data length by the count and split the
            // data up in chunks with that size:
            int moduloRest = data.Length % listValue.ListItems.Count;
            if (moduloRest != 0)
                throw new ArgumentException("The data count is not a factor of the array length", listValue.SwName);
            // phase 1 driver reader writes first biggest byte so the conversion in C# has to be done the opposite:
            int entryLength = data.Length / listValue.ListItems.Count;
            offset = 0;
            // The body runs before the condition is tested, so it relies on there being at least
            // one item. That is already guaranteed by the division above.
            do // as long as there are empty list items to fill.
            {
                // Item n reads bytes n*entryLength to n*entryLength+entryLength-1. ReadArray
                // throws if entryLength is 0, which happens with empty data.
                var work = ReadArray(data, offset * entryLength, entryLength);
                value = ConvertMultipleByteToLong(work);
                listValue.ListItems[offset].DriverValue = value;
                offset += 1;
            } while (offset < listValue.ListItems.Count);
        }

        /// <summary>
        /// Converts the byte array into a 32-bit integer, therefore the values are shifted torwards the 
        /// older bit (Var1 &lt;&lt; 8) + Var2 for every item of the byte array!
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        private static UInt32 ConvertMultipleByteToLong(IEnumerable<byte> data)
        {
            var workValue = (UInt32)0;
            // reverse it because data cross format is most significant first, we have to take least significant first
            foreach (byte dataPart in data.Reverse<byte>())
            {
                // The bytes are taken in reversed order, so the last byte ends up least
                // significant in the result. Example: data {0x01, 0x02} gives (0x02 << 8) + 0x01 =
                // 0x0201. With more than four bytes, the earliest bytes shift out of the 32-bit
                // value.
                workValue = (workValue << 8) + dataPart;
            }
            return workValue;
        }

        #region Event Handling
        /// <summary>
        /// Links a string value into a hex number
        /// </summary>
        private void ValueSet(object sender, DataChangedEventArgs eventArgs)
        {
            DcDataKey currentKey;
            UInt32 doubleWordResult;
            DiagnosticsLegacyValue diagnosticsValue;

            CommunicationMessage communicationMessage = eventArgs.CommunicationMessage;

            if (communicationMessage != null)
            {
                /*
                 * The driver phase1 returns packages which only contain max. 20 bytes.
                 * Because of that, DataChanged fires when the last package comes.
                 * To disarrange all works, use the message queue length property.
                 */
                currentKey = new DcDataKey
                {
                    Node = eventArgs.CommunicationMessage.Node,
                    DataContainer = _memoryBankLoader.MemoryLayout.GetItem(eventArgs.CommunicationMessage.DC, eventArgs.CommunicationMessage.Addr).DCName,
                    Field = _memoryBankLoader.MemoryLayout.GetItem(eventArgs.CommunicationMessage.DC, eventArgs.CommunicationMessage.Addr).Identifier
                };
                // This conversion runs before the type is known. For a list value its result is
                // unused, because lists convert their data per item.
                doubleWordResult = ConvertMultipleByteToLong(eventArgs.CommunicationMessage.Data);


                if (_keyDictionary.TryGetValue(currentKey, out diagnosticsValue))
                {
                    SingleDiagnosticsLegacyValue singleDiagnosticsValue;
                    if ((singleDiagnosticsValue = diagnosticsValue as SingleDiagnosticsLegacyValue) != null)
                    {
                        singleDiagnosticsValue.DriverValue = doubleWordResult;
                    }
                    else
                    {
                        ListDiagnosticsLegacyValue listValue;
                        if ((listValue = diagnosticsValue as ListDiagnosticsLegacyValue) != null)
                        {
                            SetDriverValueInListItems(listValue, communicationMessage.Data);
                        }
                        else
                        {
                            BitCollectionDiagnosticsLegacyValue bitCollectionDiagnosticsLegacyValue;
                            if ((bitCollectionDiagnosticsLegacyValue = diagnosticsValue as BitCollectionDiagnosticsLegacyValue) != null)
                            {
                                foreach (var bitSingleValue in bitCollectionDiagnosticsLegacyValue.BitValues)
                                {
                                    // Every bit entry gets the whole word; picking out DisplayBit
                                    // is left to the consumer of BitSingleDiagnosticsLegacyValue.
                                    bitSingleValue.DriverValue = doubleWordResult;
                                }
                            }
                        }
                    }

                    // Only replies that match a stored key count down. A reply for an unknown key
                    // leaves the counter unchanged.
                    _messageQueueLength -= 1;
                }
            }

            // This check also runs when the message is null or its key is unknown, so such an
            // event still raises ReadDone while the counter is zero, for example after all values
            // have arrived or when the list was empty.
            if (_messageQueueLength == 0)
            {
                // all messages arrived which were sent to driver
                OnReadDone(eventArgs);
            }

        }

        private void OnReadDone(DataChangedEventArgs e)
        {
            var handler = ReadDone;
            if (handler != null) handler(this, e);
        }
        #endregion
        /// <summary>
        /// Reads the values.
        /// </summary>
        /// <param name="diagnosticsValues">The diagnostics values. IMPORTANT: The list has the same order as the
        /// diagnosis messages from the driver. So the values are enumerated in the same way a .sy overview
        /// delivers them to the driver. Note that for single values one entry is one message, however for
        /// array values the value list had to get split up into the single messages, so the array counts 
        /// multiple times into the list.</param>
        /// <param name="node">The node.</param>
        public void ReadDiagnosticsValuesFromDriver(IList<DiagnosticsLegacyValue> diagnosticsValues, NetworkNode node)
        {
            string memoryBank = string.Empty, swName = string.Empty;
            DcDataKey key = new DcDataKey();

            // The dictionary maps each requested key to its value object so that ValueSet can
            // route each reply; it is cleared so that keys from an earlier read do not match
            // replies of this one.
            _keyDictionary.Clear();

            // One reply is expected per list entry. ReadDone fires only when this counter reaches
            // zero, so an entry whose reply never arrives or never matches a key keeps ReadDone
            // from firing.
            _messageQueueLength = diagnosticsValues.Count;

            foreach (DiagnosticsLegacyValue diagnosticsValue in diagnosticsValues)
            {
                memoryBank = diagnosticsValue.MemoryBank;
                swName = diagnosticsValue.SwName;
                key = new DcDataKey { Node = node, DataContainer = memoryBank, Field = swName };
                // An array value listed several times maps to the same key, so the entry is simply
                // stored again and every listed request is still sent.
                _keyDictionary[key] = diagnosticsValue;
                // The key is stored before the read is requested, because ValueSet must find it as
                // soon as a reply comes in.
                _memoryBankLoader.DataContainerRead(node, memoryBank, swName, ValueSet);
            }
        }
        #endregion
    }
}
