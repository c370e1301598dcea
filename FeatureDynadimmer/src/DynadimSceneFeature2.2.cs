using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// Maps the dimming schedule, midnight line, enable flag and mode byte onto fixed addresses in the
/// device memory banks. Writes must sit between an unlock and a lock of the bank. Scenes take five
/// bytes each, starting at SceneBaseAddress.
/// </summary>
internal class DynadimSceneFeature2 : OverrideFeatureDevice
{
    private static readonly ushort DynadimMemoryBank = (ushort)ConstantTable.ug(96);
    private static readonly ushort StatusMemoryBank = (ushort)ConstantTable.ug(107);
    private static readonly byte ModeAddress = (byte)ConstantTable.ug(14);
    private static readonly byte SceneBaseAddress = (byte)ConstantTable.ug(17);
    private static readonly int EmptySceneValue = ConstantTable.ug(102);

    private const int SceneSize = 5;

    internal DynadimSceneFeature2(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Die Anzahl an Befehlsszenen, die aktuell im Dynadim gespeichert sind.
    /// </summary>
    protected int SceneCountLimit { get; set; }

    #region Public Methods

    /// <summary>
    /// Reiht das Schreiben eines neuen Dynadim-Scripts in die Warteschlange ein.
    /// </summary>
    /// <param name="scenes">Die neu erstellten Szenen.</param>
    /// <param name="node">Der Dynadim, welchem die Daten geschrieben werden sollen.</param>
    /// <param name="maxNumberOfScenes">Die maximale Anzahl an Scenes, welche der Dynadim speichern kann.</param>
    public override void WriteDynadimScripts(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // This only queues the work; the write happens later in WriteScriptDataInternal.
        QueueAction(() => WriteScriptDataInternal(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Update, node);
    }

    /// <summary>
    /// Liest den Modus des Dynadims und schreibt danach den neuen Zeitbasierten Modus.
    /// </summary>
    /// <param name="timeBased">True, wenn der Zeitbasierte Modus aktiviert werden soll.</param>
    /// <param name="node">Der Dynadim, welchem die Daten geschrieben werden sollen.</param>
    public override void RefreshTimeBasedScenes(bool timeBased, NetworkNode node)
    {
        List<Action> actions = new List<Action>();

        // The mode byte is read first so the flag that is not being changed keeps its value on the
        // device. The write lambda reads _overrideModeBuffer when it runs, not when it is queued,
        // so it must stay after the read.
        actions.Add(() => ReadModeData(node));
        actions.Add(() => WriteModeData(node, timeBased, _overrideModeBuffer));

        // Old time-based data is cleared before queuing, so stale values are not shown while the
        // read and write are pending.
        FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
        QueueActions(actions, FeatureSet.Dynadim.TimeBased, ReadWriteStatus.Update, node);
    }

    /// <summary>
    /// Schreibt eine einzelne Szene in den EEPROM-Speicher.
    /// </summary>
    /// <param name="scene">Die zu schreibende Szene.</param>
    /// <param name="sceneNumber">Die Position der Szene im Speicher.</param>
    /// <param name="node">Der Dynadim, welchem die Daten geschrieben werden sollen.</param>
    /// <param name="maxNumberOfScenes">Die maximale Anzahl an Scenes, welche der Dynadim speichern kann.</param>
    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Each scene occupies SceneSize bytes. For example, scene 2 starts at SceneBaseAddress +
        // 10. The result is cast to a byte.
        byte selectedSceneAddr = (byte)(SceneBaseAddress + sceneNumber * SceneSize);
        // Byte layout of a scene: hour, minute, dim level, fade low byte, fade high byte.
        // ParseSceneResponse reads the same order.
        byte[] sceneData = new byte[SceneSize];

        // Speichert die Szenendaten im ausgewählten Speicheradressenbereich
        sceneData[1] = (byte)(scene.Minute & 0xFF);
        sceneData[0] = (byte)(scene.Hour & 0xFF);

        sceneData[2] = (byte)(scene.DimLevel & 0xFF);

        sceneData[3] = (byte)(scene.Fade & 0xFF);
        // The fade is stored as a 16-bit little-endian value. Bits above 16 are dropped.
        sceneData[4] = (byte)((scene.Fade >> 8) & 0xFF);

        WriteMemoryBank(DynadimMemoryBank, selectedSceneAddr, sceneData, node);
    }

    /// <summary>
    /// Liest den Modus des Dynadims und schreibt danach den neuen Override Modus.
    /// </summary>
    /// <param name="overrideEnabled">True, wenn der Override aktiviert werden soll.</param>
    /// <param name="node">Der Dynadim, welchem die Daten geschrieben werden sollen.</param>
    internal override void ApplyOverride(bool overrideEnabled, NetworkNode node)
    {
        List<Action> actions = new List<Action>();

        actions.Add(() => ReadModeData(node));
        // The time-based flag is taken from the buffer at run time, which the preceding
        // ReadModeData fills.
        actions.Add(() => WriteModeData(node, _timeBasedBuffer, overrideEnabled));

        // Old override data is cleared before queuing, for the same reason.
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        QueueActions(actions, FeatureSet.Dynadim.Override, ReadWriteStatus.Update, node);
    }

    #endregion

    #region Read/Update Dynamic Dynadim Data

    /// <summary>
    /// Schreibt, ob der Dynadim aktiviert ist.
    /// </summary>
    /// <param name="enabled">True, wenn aktiviert, false wenn deaktiviert.</param>
    /// <param name="node">Der Dynadim, welchem die Daten geschrieben werden sollen.</param>
    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // The enable byte at address 3 can only be written while the bank is unlocked, and the
        // bank is locked again afterwards.
        UnlockMemoryBank(DynadimMemoryBank, node);

        byte nextEnableState = Conversion.ToByte(enabled);

        WriteMemoryBank(DynadimMemoryBank, 3, new byte[] { nextEnableState }, node);

        LockMemoryBank(DynadimMemoryBank, node);
    }

    /// <summary>
    /// Liest, ob der Dynadim aktiviert ist.
    /// </summary>
    /// <param name="node">Der Dynadim, von welchem die Daten ausgelesen werden sollen.</param>
    protected override void RequestEnabledState(NetworkNode node)
    {
        ReadMemoryBank(DynadimMemoryBank, 3, 1, HandleEnabledResponse, node);
    }

    /// <summary>
    /// Liest den Status des Dynadims aus.
    /// </summary>
    /// <param name="node">Der Dynadim, von welchem die Daten ausgelesen werden sollen.</param>
    protected override void ReadSceneEntries(NetworkNode node)
    {
        ReadMemoryBank(StatusMemoryBank, 3, 1, message => HandleStatusResponse(message, node), node);
    }

    /// <summary>
    /// Liest alle vorhandenen Script-Scenes im Dynadim aus.
    /// </summary>
    /// <param name="node">Der Dynadim, von welchem die Daten gelesen werden sollen.</param>
    /// <param name="maxNumberOfScenes">Die maximale Anzahl an Scenes, welche der Dynadim speichern kann.</param>
    protected override void InitializeSceneData(NetworkNode node, int maxNumberOfScenes)
    {
        // A fresh list and a zero count ensure that results from an earlier read do not mix with
        // this one.
        _scenes = new List<DynadimScriptScene>();

        SceneCountLimit = 0;
        ReadSceneBlock(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Schreibt die Midnight-Line in den EEPROM-Speicher.
    /// </summary>
    /// <param name="midnightLine">Die Zeit der Midnight-Line.</param>
    /// <param name="node">Der Dynadim, welchem die Daten geschrieben werden sollen.</param>
    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        // The midnight line takes two bytes at address 5, and the int is narrowed to a short
        // first.
        UnlockMemoryBank(DynadimMemoryBank, node);

        WriteMemoryBank(DynadimMemoryBank, 5, ShortToByteArray((short)midnightLine), node);

        LockMemoryBank(DynadimMemoryBank, node);
    }

    /// <summary>
    /// Liest die im EEPROM-Speicher vorhandenen Befehlsszenen aus.
    /// </summary>
    /// <param name="node">Der Dynadim, von welchem die Daten gelesen werden sollen.</param>
    /// <param name="maxNumberOfScenes">Die maximale Anzahl an Scenes, welche der Dynadim speichern kann.</param>
    protected override void ReadSceneSchedule(NetworkNode node, int maxNumberOfScenes)
    {
        // The length is five bytes per scene for the count read by ReadSceneBlock. For example, 4
        // scenes means 20 bytes from SceneBaseAddress. SceneCountLimit must be set before this
        // runs, and the product is cast to a byte.
        ReadMemoryBank(DynadimMemoryBank, SceneBaseAddress, (byte)(SceneSize * SceneCountLimit), message => ParseSceneResponse(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Liest, ob der Dynadim das Override Feature aktiviert hat oder nicht.
    /// </summary>
    /// <param name="node">Der Dynadim, von welchem die Daten ausgelesen werden sollen.</param>
    protected override void ReadOverrideBank(NetworkNode node)
    {
        ReadMemoryBank(DynadimMemoryBank, ModeAddress, 1, OnOverrideRead, node);
    }

    /// <summary>
    /// Liest, ob im Dynadim der Zeitbasierte Modus aktiviert ist oder nicht.
    /// </summary>
    /// <param name="node">Der Dynadim, von welchem die Daten ausgelesen werden sollen.</param>
    protected override void RequestDimEnabled(NetworkNode node)
    {
        ReadMemoryBank(DynadimMemoryBank, ModeAddress, 1, HandleDimEnabledResponse, node);
    }

    /// <summary>
    /// Liest die im EEPROM-Speicher vorhandene Midnight-Line aus.
    /// </summary>
    /// <param name="node">Der Dynadim, von welchem die Daten ausgelesen werden sollen.</param>
    protected override void RequestMidnightLine(NetworkNode node)
    {
        ReadMemoryBank(DynadimMemoryBank, 5, 2, HandleMidnightLineResponse, node);
    }

    /// <summary>
    /// Liest die Anzahl an Befehlsszenen aus dem EEPROM-Speicher.
    /// </summary>
    /// <param name="node">Der Dynadim, von welchem die Daten gelesen werden sollen.</param>
    /// <param name="maxNumberOfScenes">Die maximale Anzahl an Scenes, welche der Dynadim speichern kann.</param>
    protected override void ReadSceneBlock(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(DynadimMemoryBank, 8, 1, message => ParseSceneMessage(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Liest den Modus-Byte des Dynadims aus.
    /// </summary>
    /// <param name="node">Der Dynadim, von welchem die Daten ausgelesen werden sollen.</param>
    private void ReadModeData(NetworkNode node)
    {
        ReadMemoryBank(DynadimMemoryBank, ModeAddress, 1, ReadModeDataFromMemory, node);
    }

    /// <summary>
    /// Schreibt den Zeitbasierten und den Override Modus in den EEPROM-Speicher.
    /// </summary>
    /// <param name="node">Der Dynadim, welchem die Daten geschrieben werden sollen.</param>
    /// <param name="timeReference">True, wenn der Zeitbasierte Modus aktiviert sein soll.</param>
    /// <param name="overrideEnabled">True, wenn der Override aktiviert sein soll.</param>
    private void WriteModeData(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        // Bit 0 holds the time-based mode and bit 1 holds the inverted override flag. For example,
        // timeBased true with override off gives 1 + 2 = 3, and timeBased false with override on
        // gives 0.
        int mode = timeReference ? 1 : 0;

        // Bit 1 ist gesetzt, wenn der Override deaktiviert ist
        mode += overrideEnabled ? 0 : 2;

        UnlockMemoryBank(DynadimMemoryBank, node);

        WriteMemoryBank(DynadimMemoryBank, ModeAddress, new byte[] { (byte)mode }, node);

        LockMemoryBank(DynadimMemoryBank, node);
    }

    #endregion

    #region Read/Update Profile Dynadim Data

    /// <summary>
    /// Schreibt die Anzahl aktuell vorhandener Befehlsszenen im EEPROM-Speicher.
    /// </summary>
    /// <param name="scenesCount">Die Anzahl an Befehlsszenen.</param>
    /// <param name="node">Der Dynadim, welchem die Daten geschrieben werden sollen.</param>
    private void WriteSceneAmount(int scenesCount, NetworkNode node)
    {
        // The count is cast to a byte, so values above 255 wrap.
        WriteMemoryBank(DynadimMemoryBank, 8, new byte[] { (byte)scenesCount }, node);
    }

    /// <summary>
    /// Speichert ein neues Dynadim-Script im EEPROM-Speicher.
    /// </summary>
    /// <param name="scenes">Die neu erstellten dynamischen/profil Szenen.</param>
    /// <param name="node">Der Dynadim, welchem die Daten geschrieben werden sollen.</param>
    /// <param name="maxNumberOfScenes">Die maximale Anzahl an Scenes, welche der Dynadim speichern kann.</param>
    private void WriteScriptDataInternal(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        int scenesCount;

        // Prüft die übergebenen Szenen
        foreach (DynadimScriptScene scene in scenes)
        {
            ValidateScene(scene);
        }

        // The bank stays unlocked for the count and every scene entry. WriteSceneAmount and
        // WriteSceneEntry do not unlock it themselves.
        UnlockMemoryBank(DynadimMemoryBank, node);

        // Schreibt wie viele Scenes sich im Script befinden
        scenesCount = scenes.Count;
        WriteSceneAmount(scenesCount, node);

        // Füllt die restlichen Plätze mit leeren Szenen auf
        for (; scenesCount < SceneSize; scenesCount++)
        {
            // Padding scenes are appended to the caller's list, so the list passed in is changed.
            scenes.Add(new DynadimScriptScene(0, 0, EmptySceneValue, EmptySceneValue));
        }

        // Cached rows are dropped so the next read rebuilds them from the device.
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        // Schreibt die Szenen in den EEPROM-Speicher vom Dynadim
        List<DynadimScriptScene> scenesToWrite = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = 0; i < scenesToWrite.Count; i++)
        {
            int selectedSceneIndex = i;

            hu(scenesToWrite[selectedSceneIndex], selectedSceneIndex, node, maxNumberOfScenes);
        }

        LockMemoryBank(DynadimMemoryBank, node);
    }

    #endregion

    #region Receiving

    /// <summary>
    /// Liest, ob der Dynadim aktiviert ist.
    /// </summary>
    /// <param name="message">Enthaltet die Daten aus dem Dynadim.</param>
    protected override void HandleEnabledResponse(CommunicationMessage message)
    {
        AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    /// <summary>
    /// Liest, ob im Dynadim der Zeitbasierte Modus aktiviert ist oder nicht.
    /// </summary>
    /// <param name="message">Enthaltet die Daten aus dem Dynadim.</param>
    protected override void HandleDimEnabledResponse(CommunicationMessage message)
    {
        // Only bit 0 of the mode byte counts as the time-based flag.
        hs(Convert.ToBoolean(message.Data[0] & 1));
    }

    /// <summary>
    /// Liest, ob der Dynadim das Override Feature aktiviert hat oder nicht.
    /// </summary>
    /// <param name="message">Enthaltet die Daten aus dem Dynadim.</param>
    protected override void OnOverrideRead(CommunicationMessage message)
    {
        // Override is on when bit 1 is clear.
        AddOverrideRow((message.Data[0] & 2) == 0);
    }

    /// <summary>
    /// Liest die Anzahl an Befehlsszenen und reiht das Auslesen der Szenen ein.
    /// </summary>
    /// <param name="message">Enthaltet die Daten aus dem Dynadim.</param>
    /// <param name="maxNumberOfScenes">Die maximale Anzahl an Scenes, welche der Dynadim speichern kann.</param>
    protected void ParseSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // The count has to be stored before the schedule read is queued, because ReadSceneSchedule
        // uses it to size the request.
        SceneCountLimit = message.Data[0];
        hu(SceneCountLimit);

        List<Action> actions = new List<Action>();

        actions.Add(() => ReadSceneSchedule(message.Node, maxNumberOfScenes));

        // The read is added to the running Scenes sub-queue, so the schedule read follows the
        // count read within the same operation.
        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, message.Node);
    }

    /// <summary>
    /// Liest die vorhandenen Script-Scenes aus.
    /// Vorhandene Operationen:
    /// *Szenen-Stunde
    /// *Szenen-Minute.
    /// *Szenen-Lichtstärke.
    /// *Szenen-Übergang (Fade).
    /// </summary>
    /// <param name="message">Enthaltet die Daten aus dem Dynadim.</param>
    /// <param name="maxNumberOfScenes">Die maximale Anzahl an Scenes, welche der Dynadim speichern kann.</param>
    protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Falls mehr Scenes im Dynadim vorhanden sind, als der Koordinator unterstützt, werden keine Szenen gelesen
        bool isConfiguredCorrectly = SceneCountLimit <= maxNumberOfScenes;
        int offset = 0;

        // If the device holds more scenes than allowed, nothing is parsed, and the empty list is
        // reported together with false.
        if (isConfiguredCorrectly)
        {
            for (int sceneIndex = 0; sceneIndex < SceneCountLimit; sceneIndex++, offset += SceneSize)
            {
                int hour = message.Data[offset];
                int minute = message.Data[offset + 1];
                int dimLevel = message.Data[offset + 2];
                // Fade is little-endian: the low byte is at offset+3 and the high byte at
                // offset+4. For example, bytes 0x2C and 0x01 give 0x012C = 300.
                int fade = (message.Data[offset + 4] << 8) + message.Data[offset + 3];

                // Überspringt leere Szenen
                if (hour == EmptySceneValue || minute == EmptySceneValue)
                {
                    continue;
                }

                _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
            }
        }

        hs(_scenes, isConfiguredCorrectly);
    }

    /// <summary>
    /// Liest den Zeitbasierten und den Override Modus aus dem Modus-Byte.
    /// </summary>
    /// <param name="message">Enthaltet die Daten aus dem Dynadim.</param>
    private void ReadModeDataFromMemory(CommunicationMessage message)
    {
        // The buffers change only for a response from the mode address. Any other response leaves
        // the previous values in place.
        if (message.Addr == ModeAddress)
        {
            _timeBasedBuffer = (message.Data[0] & 1) == 1;
            _overrideModeBuffer = (message.Data[0] & 2) == 0;
        }
    }

    #endregion

    #region Data Conversation Methods

    // konvertiert einen short Wert in ein Byte-Array
    private static byte[] ShortToByteArray(short value)
    {
        byte[] data = new byte[2];

        // The midnight line is sent high byte first, unlike the fade in a scene entry. For
        // example, 300 becomes { 0x01, 0x2C }.
        data[1] = (byte)value;          // low byte second
        data[0] = (byte)(value >> 8);   // high byte first

        return data;
    }

    #endregion
}
