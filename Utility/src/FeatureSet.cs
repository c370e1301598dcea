/*
 * Holds the catalogue of device feature descriptors and the display names of feature settings.
 * Each static property builds a new descriptor object every time it is read. Two static readonly
 * fields are filled once, when the class is first used: _readableNames maps setting-name text to
 * display text, and _features holds one descriptor for most of the features. GetDisplayName reads
 * the dictionary. The FeatureId and long-name lookups scan the list in its written order and
 * return the first match, or null when nothing matches. The volume bounds and the nested Strings
 * class return fixed values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Utility
{
    public static partial class FeatureSet
    {
        /// <summary>
        /// Every getter of this kind makes a new object on each read, so reading ActiLumeGeneral
        /// twice gives two distinct instances. Comparing them by reference gives false unless the
        /// type overrides equality, and any state set on one instance is not seen through the next
        /// read. The instances held in _features are separate objects, made once during type
        /// initialization.
        /// </summary>
        public static ActiLumeGeneralFeatures ActiLumeGeneral
        {
            get { return new ActiLumeGeneralFeatures(); }
        }

        public static ActiLumeModeFeatures ActiLumeMode
        {
            get { return new ActiLumeModeFeatures(); }
        }

        public static ActiLumeSceneFeatures ActiLumeScene
        {
            get { return new ActiLumeSceneFeatures(); }
        }
        /// <summary>
        /// The list gives this feature the fourth place, after ActiLumeScene. When several features
        /// share a FeatureId, the lookups return whichever comes first in that order.
        /// </summary>
        public static ActiLumeGarraNixeneralFeatures ActiLumeGarraNixeneral
        {
            get { return new ActiLumeGarraNixeneralFeatures(); }
        }

        public static ActiLumeWirelessModeFeatures ActiLumeWirelessMode
        {
            get { return new ActiLumeWirelessModeFeatures(); }
        }

        public static ActiLumeWiredGeneralFeatures ActiLumeWiredGeneral
        {
            get { return new ActiLumeWiredGeneralFeatures(); }
        }

        public static ActiLumeWiredSceneFeatures ActiLumeWiredScene
        {
            get { return new ActiLumeWiredSceneFeatures(); }
        }

        /// <summary>
        /// ActiLumeWiredMode has no entry in _features, so GetLongNameByFeatureId,
        /// GetShortNameByFeatureId, GetOwpExtendedShortNameByFeatureId and GetFeatureByLongName
        /// never return it. This property is the only way to reach it from here.
        /// </summary>
        public static ActiLumeWiredModeFeatures ActiLumeWiredMode
        {
            get { return new ActiLumeWiredModeFeatures(); }
        }
        public static ActiveCoolingFeatures ActiveCooling
        {
            get { return new ActiveCoolingFeatures(); }
        }

        /// <summary>
        /// The property name differs from its type, AdjustableLightOutputFeatures. Code that gets
        /// this feature through GetFeatureByLongName receives an IFeatures and must cast it to
        /// reach members the interface lacks.
        /// </summary>
        public static AdjustableLightOutputFeatures Briretec
        {
            get { return new AdjustableLightOutputFeatures(); }
        }

        /// <summary>
        /// This is a separate type from Briretec's and has its own entry in _features, placed
        /// directly after Briretec.
        /// </summary>
        public static AdjustableLightOutputMinFeatures BriretecMin
        {
            get { return new AdjustableLightOutputMinFeatures(); }
        }

        public static AmpDimFeatures AmpDim
        {
            get { return new AmpDimFeatures(); }
        }

        public static AmpDimLedFeatures AmpDimLed
        {
            get { return new AmpDimLedFeatures(); }
        }

        /// <summary>
        /// The dictionary keys Lanralin.PwmCtrl, Lanralin.PwmPulseWidth and Lanralin.PwmPeriod each
        /// call this getter. Building _readableNames therefore creates three throwaway
        /// LanralinFeatures objects just to read those member values.
        /// </summary>
        public static LanralinFeatures Lanralin
        {
            get { return new LanralinFeatures(); }
        }

        public static LanralinMultiChannelFeatures LanralinMultiChannel
        {
            get { return new LanralinMultiChannelFeatures(); }
        }

        /// <summary>
        /// This is the last entry in _features. If another feature shares its FeatureId, that other
        /// feature is the one returned by the id lookups.
        /// </summary>
        public static LanralinDualChannelFeatures LanralinDualChannel
        {
            get { return new LanralinDualChannelFeatures(); }
        }

        /// <summary>
        /// One dictionary key, AuxPowerSupply.AuxSupplyVoltage, reads from a new instance made by
        /// this getter.
        /// </summary>
        public static AuxPowerSupplyFeatures AuxPowerSupply
        {
            get { return new AuxPowerSupplyFeatures(); }
        }

        public static BurnInFeatures BurnIn
        {
            get { return new BurnInFeatures(); }
        }

        public static CctMultiChannelFeatures CctMultiChannel
        {
            get { return new CctMultiChannelFeatures(); }
        }

        public static CloFeatures Clo
        {
            get { return new CloFeatures(); }
        }

        public static CloHidFeatures CloHid
        {
            get { return new CloHidFeatures(); }
        }

        public static CloLiteFeatures CloLite
        {
            get { return new CloLiteFeatures(); }
        }

        public static CloMultiChannelFeatures CloMultiChannel
        {
            get { return new CloMultiChannelFeatures(); }
        }

        public static CloDualChannelFeatures CloDualChannel
        {
            get { return new CloDualChannelFeatures(); }
        }

        public static CodedLightFeatures CodedLight
        {
            get { return new CodedLightFeatures(); }
        }

        public static CodedLightInjectorFeatures CodedLightInjector
        {
            get { return new CodedLightInjectorFeatures(); }
        }

        /// <summary>
        /// The 17 dictionary keys written as CodedLightPwm.X read instance members through this
        /// property. They cover the duty-cycle values, the LED current, the reference voltage, the
        /// configuration CRC, ten offset steps, two offset CRCs and the offsets values, so 17
        /// objects are built while the dictionary is filled. If any two of those members return the
        /// same text, the build throws.
        /// </summary>
        public static CodedLightPwmFeatures CodedLightPwm
        {
            get { return new CodedLightPwmFeatures(); }
        }

        public static CodedLightRandomizeFeatures CodedLightRandomize
        {
            get { return new CodedLightRandomizeFeatures(); }
        }

        // No file gives the light level limits the corridor script checks: the full range of the
        // byte it writes.
        public static int MinimumVolumeLevel
        {
            get { return 0; }
        }

        /// <summary>
        /// Together with MinimumVolumeLevel this gives 256 allowed values, 0 through 255 inclusive.
        /// Both getters return constants and allocate nothing, unlike the feature getters.
        /// </summary>
        public static int MaximumVolumeLevel
        {
            get { return 255; }
        }

        public static CodedMainsFeatures CodedMains
        {
            get { return new CodedMainsFeatures(); }
        }
        /// <summary>
        /// The key CodedMainsReceiver.ControlOutput is read off a new instance from this getter
        /// while _readableNames is built.
        /// </summary>
        public static CodedMainsReceiverFeatures CodedMainsReceiver
        {
            get { return new CodedMainsReceiverFeatures(); }
        }
        public static ComBoxFeatures ComBox
        {
            get { return new ComBoxFeatures(); }
        }

        public static ComBoxReadOnlyFeatures ComBoxReadOnly
        {
            get { return new ComBoxReadOnlyFeatures(); }
        }

        public static ControlsInterfaceSelectionFeatures ControlsInterfaceSelection
        {
            get { return new ControlsInterfaceSelectionFeatures(); }
        }

        public static CorridorModeFeatures CorridorMode
        {
            get { return new CorridorModeFeatures(); }
        }

        /// <summary>
        /// The Dali102 dictionary keys use 26 members: ten settings from PowerOnLevel to
        /// GearGroups, plus Scene0 to Scene15. Each one is a separate Add. If two of them return
        /// identical text, the Dictionary throws ArgumentException and the class fails to
        /// initialize.
        /// </summary>
        public static Dali102Features Dali102
        {
            get { return new Dali102Features(); }
        }

        public static Dali102DCFeatures Dali102DC
        {
            get { return new Dali102DCFeatures(); }
        }

        public static Dali202Features Dali202
        {
            get { return new Dali202Features(); }
        }

        /// <summary>
        /// The keys Dali207.FastFadeTime and Dali207.DimmingCurve come from new instances of this
        /// type. Dali207DC below has its own channel-specific keys.
        /// </summary>
        public static Dali207Features Dali207
        {
            get { return new Dali207Features(); }
        }

        /// <summary>
        /// Seven keys read members of this type: fast fade time and dimming curve for channels 1
        /// and 2, the two channel members, and the channel values.
        /// </summary>
        public static Dali207DCFeatures Dali207DC
        {
            get { return new Dali207DCFeatures(); }
        }

        /// <summary>
        /// Dali209 supplies 21 keys: five CCT settings and Scene0Dali209 to Scene15Dali209. Their
        /// member names carry a Dali209 suffix, unlike the Dali102 scene members, yet only the text
        /// the members return has to differ from every other key.
        /// </summary>
        public static Dali209Features Dali209
        {
            get { return new Dali209Features(); }
        }

        public static DaliPowerSupplyFeatures DaliPowerSupply
        {
            get { return new DaliPowerSupplyFeatures(); }
        }

        public static DeviceInfoFeatures DeviceInfo
        {
            get { return new DeviceInfoFeatures(); }
        }

        /// <summary>
        /// The property and its type share the name DiagnosticsEmergency. Inside this class, C#
        /// resolves an expression such as DiagnosticsEmergency.X to a static member of the type if
        /// X is static, and to an instance member read through this property otherwise.
        /// </summary>
        public static DiagnosticsEmergency DiagnosticsEmergency
        {
            get { return new DiagnosticsEmergency(); }
        }
        /// <summary>
        /// The key Diagnostics.FeatureId is this feature's FeatureId text. GetDisplayName therefore
        /// accepts that id directly, while the ids of other features have no such entry unless
        /// another key happens to produce the same text.
        /// </summary>
        public static DiagnosticsFeatures Diagnostics
        {
            get { return new DiagnosticsFeatures(); }
        }

        public static DiagnosticsLed DiagnosticsLed
        {
            get { return new DiagnosticsLed(); }
        }

        public static DiagnosticsLedSubset1 DiagnosticsLedSubset1
        {
            get { return new DiagnosticsLedSubset1(); }
        }

        public static DiagnosticsLedSubset2 DiagnosticsLedSubset2
        {
            get { return new DiagnosticsLedSubset2(); }
        }

        public static DiagnosticsLedSubset3 DiagnosticsLedSubset3
        {
            get { return new DiagnosticsLedSubset3(); }
        }

        public static DiagnosticsLedSubset4 DiagnosticsLedSubset4
        {
            get { return new DiagnosticsLedSubset4(); }
        }

        public static DiagnosticsMotorController DiagnosticsMotorController
        {
            get { return new DiagnosticsMotorController(); }
        }
        public static DiiAActiveEnergy DiiAActiveEnergy
        {
            get { return new DiiAActiveEnergy(); }
        }

        public static DiiAApparentEnergy DiiAApparentEnergy
        {
            get { return new DiiAApparentEnergy(); }
        }

        public static DiiAReactiveEnergy DiiAReactiveEnergy
        {
            get { return new DiiAReactiveEnergy(); }
        }

        public static DiiALoadSideEnergy DiiALoadSideEnergy
        {
            get { return new DiiALoadSideEnergy(); }
        }

        public static DiiAEnergyMeter DiiAEnergyMeter
        {
            get { return new DiiAEnergyMeter(); }
        }

        public static DiiADiagnostics DiiADiagnostics
        {
            get { return new DiiADiagnostics(); }
        }

        public static DiiADiagnosticsControlGear DiiADiagnosticsControlGear
        {
            get { return new DiiADiagnosticsControlGear(); }
        }
        public static DiiADiagnosticsLightSource DiiADiagnosticsLightSource
        {
            get { return new DiiADiagnosticsLightSource(); }
        }

        public static DiiADiagnosticsLuminaireMaintenance DiiADiagnosticsLuminaireMaintenance
        {
            get { return new DiiADiagnosticsLuminaireMaintenance(); }
        }



        public static DloDlsFeatures DloDls
        {
            get { return new DloDlsFeatures(); }
        }

        public static DynadimLedFeatures DynadimLed
        {
            get { return new DynadimLedFeatures(); }
        }

        public static DynadimFeatures Dynadim
        {
            get { return new DynadimFeatures(); }
        }

        /// <summary>
        /// The property is named DynadimmerDualChannel but returns a DynadimMultiChannelFeatures.
        /// It sits in _features under this property name, after Dynadim.
        /// </summary>
        public static DynadimMultiChannelFeatures DynadimmerDualChannel
        {
            get { return new DynadimMultiChannelFeatures(); }
        }

        public static DriverAddressing DriverAddressing
        {
            get { return new DriverAddressing(); }
        }

        public static DriverTemperatureProtection DriverTemperatureProtection
        {
            get { return new DriverTemperatureProtection(); }
        }

        /// <summary>
        /// DtlLock and DtlUnlock have no entry in _features, so the FeatureId and long-name lookups
        /// never find either one. Like DiagnosticsEmergency, each shares its name with its type.
        /// </summary>
        public static DtlLock DtlLock
        {
            get { return new DtlLock(); }
        }

        /// <summary>
        /// The keys DtlUnlock.UnlockCommand and DtlUnlock.LockStatus bind to static members of the
        /// DtlUnlock type or to instance members through this getter, depending on how those
        /// members are declared.
        /// </summary>
        public static DtlUnlock DtlUnlock
        {
            get { return new DtlUnlock(); }
        }

        public static DwellTimeFeatures DwellTime
        {
            get { return new DwellTimeFeatures(); }
        }

        public static EcoFactoryLinkFeatures EcoFactoryLink
        {
            get { return new EcoFactoryLinkFeatures(); }
        }

        public static EmergencyFeatures Emergency
        {
            get { return new EmergencyFeatures(); }
        }

        /// <summary>
        /// The property name Eol differs from its type EndOfLifeIndicationFeatures. The list refers
        /// to it as Eol.
        /// </summary>
        public static EndOfLifeIndicationFeatures Eol
        {
            get { return new EndOfLifeIndicationFeatures(); }
        }

        public static EnergyMeterFeatures EnergyMeter
        {
            get { return new EnergyMeterFeatures(); }
        }

        public static FccFeatures Fcc
        {
            get { return new FccFeatures(); }
        }

        /// <summary>
        /// FccRed supplies five keys. The display text for FccRed.LightLevel is produced by the
        /// same cg.pw argument as one of the earlier literal keys.
        /// </summary>
        public static FccRedFeatures FccRed
        {
            get { return new FccRedFeatures(); }
        }

        public static FieldTaskTuning FieldTaskTuning
        {
            get { return new FieldTaskTuning(); }
        }
        public static FttOsdh FttOsdh
        {
            get { return new FttOsdh(); }
        }
        public static GenericLampSelectionFeatures GenericLampSelection
        {
            get { return new GenericLampSelectionFeatures(); }
        }

        public static InterfaceSelectionFeatures InterfaceSelection
        {
            get { return new InterfaceSelectionFeatures(); }
        }

        public static LampSelectionFeatures LampSelection
        {
            get { return new LampSelectionFeatures(); }
        }

        public static Lcu2070Features Lcu2070
        {
            get { return new Lcu2070Features(); }
        }

        public static Lcu2071Features Lcu2071
        {
            get { return new Lcu2071Features(); }
        }

        /// <summary>
        /// LineSwitch supplies three keys, each read off its own new instance: LevelTwoEnabled,
        /// LevelTwoDelayTime and LevelTwoValue.
        /// </summary>
        public static LineSwitchFeatures LineSwitch
        {
            get { return new LineSwitchFeatures(); }
        }


        public static LptFeatures Lpt
        {
            get { return new LptFeatures(); }
        }

        public static ZenmetixFeatures Zenmetix
        {
            get { return new ZenmetixFeatures(); }
        }

        public static LumiStepFeatures LumiStep
        {
            get { return new LumiStepFeatures(); }
        }

        public static MinDimLevelFeatures MinDimLevel
        {
            get { return new MinDimLevelFeatures(); }
        }

        public static MinDimLevelOneToTenVoltFeatures MinDimLevelOneToTenVolt
        {
            get { return new MinDimLevelOneToTenVoltFeatures(); }
        }

        public static MotorControlFeatures MotorControl
        {
            get { return new MotorControlFeatures(); }
        }

        public static FenraraIndoorFeatures FenraraIndoor
        {
            get { return new FenraraIndoorFeatures(); }
        }

        public static FenraraOutdoorFeatures FenraraOutdoor
        {
            get { return new FenraraOutdoorFeatures(); }
        }

        public static FenraraLiteFeatures FenraraLite
        {
            get { return new FenraraLiteFeatures(); }
        }

        /// <summary>
        /// MultiConfigMode supplies twelve keys: the current mode, the values, the default mode and
        /// nine channel-layout members from OneOf207 to OneOf207PlusOneOf209TC.
        /// </summary>
        public static MultiConfigModeFeatures MultiConfigMode
        {
            get { return new MultiConfigModeFeatures(); }
        }

        public static NtcOnLedSetFeatures NtcOnLedSet
        {
            get { return new NtcOnLedSetFeatures(); }
        }

        public static OccupancyDaylight OccupancyDaylight
        {
            get { return new OccupancyDaylight(); }
        }
        /// <summary>
        /// The property and its type share the name OemTraceability. The five OemTraceability keys
        /// therefore bind to static or instance members according to their declarations, as
        /// described for DiagnosticsEmergency.
        /// </summary>
        public static OemTraceability OemTraceability
        {
            get { return new OemTraceability(); }
        }
        public static OsGlbFeatures OsGlb
        {
            get { return new OsGlbFeatures(); }
        }
        public static OwpFeatures Owp
        {
            get { return new OwpFeatures(); }
        }
        public static PowerBoxFeatures PowerBox
        {
            get { return new PowerBoxFeatures(); }
        }

        public static QuickLampStartFeatures QuickLampStart
        {
            get { return new QuickLampStartFeatures(); }
        }

        public static RemoteSoftwareUpdateFeature RemoteSoftwareUpdate
        {
            get { return new RemoteSoftwareUpdateFeature(); }
        }

        public static ResetModulesValuesCommandFeature ResetModulesValuesCommand
        {
            get { return new ResetModulesValuesCommandFeature(); }
        }

        public static StartUpFadeTimeFeatures StartUpFadeTime
        {
            get { return new StartUpFadeTimeFeatures(); }
        }

        public static SoftwareUpdateFeature SoftwareUpdate
        {
            get { return new SoftwareUpdateFeature(); }
        }

        public static SrBridgeLoadSpecificationFeatures SrBridgeLoadSpecification
        {
            get { return new SrBridgeLoadSpecificationFeatures(); }
        }

        public static SrBridgeRelaySwitchedOutputFeature SrBridgeRelaySwitchedOutput
        {
            get { return new SrBridgeRelaySwitchedOutputFeature(); }
        }

        public static SrBridgeZtvOutputFeature SrBridgeZtvOutput
        {
            get { return new SrBridgeZtvOutputFeature(); }
        }

        public static SrPowerSupplyFeatures SrPowerSupply
        {
            get { return new SrPowerSupplyFeatures(); }
        }

        public static StepDimmingFeature StepDimming
        {
            get { return new StepDimmingFeature(); }
        }

        public static TouchAndDimFeatures TouchAndDim
        {
            get { return new TouchAndDimFeatures(); }
        }

        /// <summary>
        /// TunableWhite supplies 30 keys, the largest group. CoolLANRALIN and CoolLedLanralin are
        /// different members. The default string comparer is ordinal and case-sensitive, so
        /// returned texts that differ only in letter case still count as distinct keys.
        /// </summary>
        public static TunableWhiteFeatures TunableWhite
        {
            get { return new TunableWhiteFeatures(); }
        }

        public static TxPowerFeatures TxPower
        {
            get { return new TxPowerFeatures(); }
        }

        public static SelfContainedEmergencyFeatures SelfContainedEmergency
        {
            get { return new SelfContainedEmergencyFeatures(); }
        }
        public static WorkingHoursFeatures WorkingHours
        {
            get { return new WorkingHoursFeatures(); }
        }

        /// <summary>
        /// Cct, LumenSelection, Dali102MC, Dali207MC, Dipswitch, UART and Calveto have no entries
        /// in _features. The id and long-name lookups cannot return them; code must read these
        /// properties instead.
        /// </summary>
        public static CctFeatures Cct
        {
            get { return new CctFeatures(); }
        }

        public static LumenSelectionFeatures LumenSelection
        {
            get { return new LumenSelectionFeatures(); }
        }

        public static Dali102MCFeatures Dali102MC
        {
            get { return new Dali102MCFeatures(); }
        }

        public static Dali207MCFeatures Dali207MC
        {
            get { return new Dali207MCFeatures(); }
        }

        public static DipswitchFeatures Dipswitch
        {
            get { return new DipswitchFeatures(); }
        }

        public static UARTFeatures UART
        {
            get { return new UARTFeatures(); }
        }

        public static CalvetoFeatures Calveto
        {
            get { return new CalvetoFeatures(); }
        }
        /// <summary>
        /// The property name LedIndoorProp differs from the type LedIndoorProductProperties. It is
        /// included in _features, between Lcu2071 and LineSwitch.
        /// </summary>
        public static LedIndoorProductProperties LedIndoorProp
        {
            get { return new LedIndoorProductProperties(); }
        }
        /// <summary>
        /// The property is named ControlsIndoorProp but returns a ControlsProductProperties. In
        /// _features it sits right after CorridorMode.
        /// </summary>
        public static ControlsProductProperties ControlsIndoorProp
        {
            get { return new ControlsProductProperties(); }
        }
        /// <summary>
        /// This maps setting-name text to display text and is filled when the class is first used.
        /// The earlier keys come from cg.pw calls; the later keys are member values read off new
        /// feature instances. The collection initializer calls Add for each pair, so a repeated or
        /// null key throws, and the TypeInitializationException that results makes every later use
        /// of FeatureSet fail. Values may repeat freely, since several keys can share one display
        /// text. Lookups are ordinal and case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, string> _readableNames = new Dictionary<string, string>
        {
            { cg.pw(9751), cg.pw(9754) },
            { cg.pw(9740), cg.pw(9789) },
            { cg.pw(9773), cg.pw(9811) },
            { cg.pw(9817), cg.pw(9807) },
            { cg.pw(9844), cg.pw(9831) },
            { cg.pw(9833), cg.pw(8593) },
            { cg.pw(8601), cg.pw(8601) },
            { cg.pw(8590), cg.pw(8590) },
            { cg.pw(8627), cg.pw(8627) },
            { cg.pw(8613), cg.pw(8616) },
            { cg.pw(8658), cg.pw(8616) },
            { cg.pw(8668), cg.pw(8645) },
            { cg.pw(8654), cg.pw(8654) },
            { cg.pw(8701), cg.pw(8701) },
            { cg.pw(8684), cg.pw(8464) },
            { cg.pw(8462), cg.pw(8456) },
            { cg.pw(8498), cg.pw(8507) },
            { cg.pw(8484), cg.pw(8456) },
            { cg.pw(8491), cg.pw(8456) },
            { cg.pw(8530), cg.pw(8519) },
            { cg.pw(8564), cg.pw(8571) },
            { cg.pw(8545), cg.pw(8342) },
            { cg.pw(8324), cg.pw(8369) },
            { cg.pw(8364), cg.pw(8412) },
            { cg.pw(8395), cg.pw(8447) },
            { cg.pw(8418), cg.pw(8425) },
            { cg.pw(8223), cg.pw(8223) },
            { cg.pw(8219), cg.pw(8205) },
            { cg.pw(8253), cg.pw(8225) },
            { cg.pw(8276), cg.pw(8261) },
            { cg.pw(8309), cg.pw(8294) },
            { cg.pw(9110), cg.pw(9090) },
            { cg.pw(9148), cg.pw(9175) },
            { cg.pw(9167), cg.pw(9189) },
            { cg.pw(8967), cg.pw(9008) },
            { cg.pw(9047), cg.pw(9050) },
            { cg.pw(9036), cg.pw(9175) },
            { cg.pw(9086), cg.pw(9086) },
            { cg.pw(9057), cg.pw(9189) },
            { cg.pw(8857), cg.pw(8857) },
            { cg.pw(8842), cg.pw(8842) },
            { cg.pw(8865), cg.pw(8865) },
            { cg.pw(8915), cg.pw(8915) },
            { cg.pw(8910), cg.pw(8910) },
            { cg.pw(8943), cg.pw(8943) },
            { cg.pw(8731), cg.pw(8716) },
            { cg.pw(8761), cg.pw(8744) },
            { cg.pw(8771), cg.pw(8827) },
            { cg.pw(11678), cg.pw(11655) },
            { cg.pw(11663), cg.pw(11699) },
            { cg.pw(11685), cg.pw(11690) },
            { cg.pw(11741), cg.pw(11727) },
            { cg.pw(11775), cg.pw(11756) },
            { cg.pw(11526), cg.pw(11572) },
            { cg.pw(11567), cg.pw(11609) },
            { cg.pw(11632), cg.pw(11620) },
            { cg.pw(11415), cg.pw(11421) },
            { cg.pw(11394), cg.pw(11445) },
            { cg.pw(11431), cg.pw(11436) },
            { cg.pw(11472), cg.pw(11470) },
            { cg.pw(11515), cg.pw(11286) },
            { cg.pw(11278), cg.pw(11317) },
            { cg.pw(11324), cg.pw(11305) },
            { cg.pw(11333), cg.pw(11339) },
            { cg.pw(11376), cg.pw(11375) },
            { cg.pw(12188), cg.pw(12174) },
            { cg.pw(12223), cg.pw(12195) },
            { cg.pw(12246), cg.pw(12229) },
            { cg.pw(12275), cg.pw(12257) },
            { cg.pw(12062), cg.pw(12032) },
            { cg.pw(12080), cg.pw(12076) },
            { cg.pw(12103), cg.pw(12104) },
            { cg.pw(12135), cg.pw(12143) },
            { cg.pw(11932), cg.pw(11918) },
            { cg.pw(11966), cg.pw(11938) },
            { cg.pw(11988), cg.pw(11992) },
            { cg.pw(11978), cg.pw(12017) },
            { cg.pw(12007), cg.pw(12008) },
            { cg.pw(11800), cg.pw(11779) },
            { cg.pw(11790), cg.pw(11827) },
            { cg.pw(11815), cg.pw(11861) },
            { cg.pw(11842), cg.pw(11850) },
            { cg.pw(11890), cg.pw(11879) },
            { cg.pw(11882), cg.pw(10631) },
            { cg.pw(10673), cg.pw(10661) },
            { cg.pw(10711), cg.pw(10713) },
            { cg.pw(10698), cg.pw(10751) },
            { cg.pw(10723), cg.pw(10524) },
            { cg.pw(10546), cg.pw(10531) },
            { cg.pw(10581), cg.pw(10531) },
            { cg.pw(10563), cg.pw(10531) },
            { cg.pw(10622), cg.pw(10531) },
            { cg.pw(10605), cg.pw(10393) },
            { cg.pw(10418), cg.pw(10425) },
            { cg.pw(10415), cg.pw(10463) },
            { cg.pw(10445), cg.pw(10490) },
            { cg.pw(10261), cg.pw(10254) },
            { cg.pw(10277), cg.pw(10281) },
            { cg.pw(10332), cg.pw(10305) },
            { cg.pw(10357), cg.pw(10360) },
            { cg.pw(10346), cg.pw(11152) },
            { cg.pw(11141), cg.pw(11146) },
            { cg.pw(11198), cg.pw(11172) },
            { cg.pw(11177), cg.pw(11228) },
            { cg.pw(11214), cg.pw(11214) },
            { cg.pw(11253), cg.pw(11238) },
            { cg.pw(11030), cg.pw(11030) },
            { cg.pw(11037), cg.pw(11010) },
            { cg.pw(11062), cg.pw(11055) },
            { cg.pw(11078), cg.pw(11083) },
            { cg.pw(11135), cg.pw(11114) },
            { cg.pw(10883), cg.pw(10935) },
            { cg.pw(10938), cg.pw(10926) },
            { cg.pw(10961), cg.pw(10951) },
            { cg.pw(10956), cg.pw(11000) },
            { cg.pw(10769), cg.pw(10756) },
            { cg.pw(10805), cg.pw(10810) },
            { cg.pw(10797), cg.pw(10837) },
            { cg.pw(10844), cg.pw(10816) },
            { cg.pw(10866), cg.pw(10866) },
            { cg.pw(10872), cg.pw(13715) },
            { cg.pw(13707), cg.pw(13755) },
            { cg.pw(13738), cg.pw(13781) },
            { cg.pw(13776), cg.pw(13761) },
            { cg.pw(13808), cg.pw(13807) },
            { cg.pw(13596), cg.pw(13571) },
            { cg.pw(13578), cg.pw(13629) },
            { cg.pw(13614), cg.pw(13663) },
            { cg.pw(13646), cg.pw(13694) },
            { cg.pw(13676), cg.pw(13470) },
            { cg.pw(13455), cg.pw(13494) },
            { cg.pw(13500), cg.pw(13477) },
            { cg.pw(13485), cg.pw(13533) },
            { cg.pw(13505), cg.pw(13505) },
            { cg.pw(13517), cg.pw(13517) },
            { cg.pw(13513), cg.pw(13563) },
            { cg.pw(13547), cg.pw(13328) },
            { cg.pw(13316), cg.pw(13364) },
            { cg.pw(13347), cg.pw(13347) },
            { cg.pw(13356), cg.pw(13393) },
            { cg.pw(13381), cg.pw(13430) },
            { cg.pw(13414), cg.pw(13423) },
            { cg.pw(14231), cg.pw(14233) },
            { cg.pw(14218), cg.pw(14258) },
            { cg.pw(14265), cg.pw(14265) },
            { cg.pw(14245), cg.pw(14265) },
            { CodedLightPwm.PwmDutyCycleValues, cg.pw(14241) },
            { CodedLightPwm.CalibratedLedCurrent, cg.pw(14299) },
            { CodedLightPwm.ReferenceVoltage, cg.pw(14299) },
            { CodedLightPwm.ConfigurationCrc, cg.pw(14324) },
            { CodedLightPwm.PwmOffsets10Percent, cg.pw(14306) },
            { CodedLightPwm.PwmOffsets20Percent, cg.pw(14108) },
            { CodedLightPwm.PwmOffsets30Percent, cg.pw(14134) },
            { CodedLightPwm.PwmOffsets40Percent, cg.pw(14112) },
            { CodedLightPwm.PwmOffsets50Percent, cg.pw(14170) },
            { CodedLightPwm.PwmOffsets60Percent, cg.pw(14196) },
            { CodedLightPwm.PwmOffsets70Percent, cg.pw(14190) },
            { CodedLightPwm.PwmOffsets80Percent, cg.pw(13976) },
            { CodedLightPwm.PwmOffsets90Percent, cg.pw(14002) },
            { CodedLightPwm.PwmOffsets100Percent, cg.pw(13996) },
            { CodedLightPwm.Offset10To50Crc, cg.pw(14021) },
            { CodedLightPwm.Offset60To100Crc, cg.pw(14052) },
            { CodedLightPwm.PwmOffsetsValues, cg.pw(13826) },
            { OemTraceability.OemGtin, cg.pw(13872) },
            { OemTraceability.OemIdentificationNumber, cg.pw(13883) },
            { OemTraceability.FormatIdentifier, cg.pw(13909) },
            { OemTraceability.AdditionalInfo, cg.pw(13890) },
            { OemTraceability.UseDeviceUid, cg.pw(13938) },
            { Dali102.PowerOnLevel, cg.pw(13923) },
            { Dali102.SystemFailureLevel, cg.pw(12692) },
            { Dali102.MinLevel, cg.pw(12687) },
            { Dali102.MaxLevel, cg.pw(12725) },
            { Dali102.FadeRate, cg.pw(12731) },
            { Dali102.ExtendedFadeTimeBase, cg.pw(12705) },
            { Dali102.ExtendedFadeTimeMultiplier, cg.pw(12761) },
            { Dali102.ShortAddress, cg.pw(12795) },
            { Dali102.OperatingMode, cg.pw(12781) },
            { Dali102.GearGroups, cg.pw(12574) },
            { Dali102.Scene0, cg.pw(12546) },
            { Dali102.Scene1, cg.pw(12554) },
            { Dali102.Scene2, cg.pw(12594) },
            { Dali102.Scene3, cg.pw(12602) },
            { Dali102.Scene4, cg.pw(12578) },
            { Dali102.Scene5, cg.pw(12586) },
            { Dali102.Scene6, cg.pw(12626) },
            { Dali102.Scene7, cg.pw(12634) },
            { Dali102.Scene8, cg.pw(12610) },
            { Dali102.Scene9, cg.pw(12618) },
            { Dali102.Scene10, cg.pw(12658) },
            { Dali102.Scene11, cg.pw(12665) },
            { Dali102.Scene12, cg.pw(12640) },
            { Dali102.Scene13, cg.pw(12439) },
            { Dali102.Scene14, cg.pw(12446) },
            { Dali102.Scene15, cg.pw(12421) },
            { Dali202.EmergencyLevel, cg.pw(12428) },
            { Dali202.ProlongTime, cg.pw(12476) },
            { Dali202.FunctionTestInterval, cg.pw(12463) },
            { Dali202.DurationTestInterval, cg.pw(12504) },
            { Dali202.TestExecutionTimeout, cg.pw(12529) },
            { Dali202.LampEmergencyTime, cg.pw(12522) },
            { Dali202.LampTotalOperationTime, cg.pw(12294) },
            { Lcu2070.GroupValues, cg.pw(12348) },
            { Lcu2070.RedGroupSettings, cg.pw(12335) },
            { Lcu2070.PurpleGroupSettings, cg.pw(12380) },
            { Lcu2070.GreenGroupSettings, cg.pw(12406) },
            { Lcu2070.YellowGroupSettings, cg.pw(12385) },
            { Lcu2071.SceneValues, cg.pw(13211) },
            { Lcu2071.RedSceneSettings, cg.pw(13198) },
            { Lcu2071.PurpleSceneSettings, cg.pw(13243) },
            { Lcu2071.GreenSceneSettings, cg.pw(13269) },
            { Lcu2071.YellowSceneSettings, cg.pw(13248) },
            { DriverTemperatureProtection.StartDim, cg.pw(13306) },
            { DriverTemperatureProtection.StopDim, cg.pw(13280) },
            { DriverTemperatureProtection.ShutDown, cg.pw(13079) },
            { DriverTemperatureProtection.TemperatureValues, cg.pw(13085) },
            { DtlUnlock.UnlockCommand, cg.pw(13067) },
            { DtlUnlock.LockStatus, cg.pw(13112) },
            { DloDls.Switching, cg.pw(13096) },
            { OsGlb.OccupancySharingEnabled, cg.pw(13150) },
            { OsGlb.GroupLightBehavior, cg.pw(13174) },
            { SrBridgeZtvOutput.ZtvCurveSelection, cg.pw(13155) },
            { SrBridgeZtvOutput.UserSpecifiedCurves, cg.pw(12945) },
            { CodedMainsReceiver.ControlOutput, cg.pw(12941) },
            { SrBridgeRelaySwitchedOutput.RelayBehavior, cg.pw(12990) },
            { DwellTime.Active, cg.pw(12975) },
            { LineSwitch.LevelTwoEnabled, cg.pw(12968) },
            { LineSwitch.LevelTwoDelayTime, cg.pw(13016) },
            { LineSwitch.LevelTwoValue, cg.pw(13046) },
            { Diagnostics.FeatureId, cg.pw(13048) },
            { MinDimLevelOneToTenVolt.DimToOffValues, cg.pw(13036) },
            { Lanralin.PwmCtrl, cg.pw(12829) },
            { Lanralin.PwmPulseWidth, cg.pw(12808) },
            { Lanralin.PwmPeriod, cg.pw(12856) },
            { SelfContainedEmergency.EmBatteryCapacity, cg.pw(12845) },
            { SelfContainedEmergency.EmBatteryType, cg.pw(12891) },
            { DriverAddressing.Personality, cg.pw(12877) },
            { SrPowerSupply.SrPsuCurrentSelect, cg.pw(12913) },
            { SrPowerSupply.SrPsuAutoDisable, cg.pw(12907) },
            { SrPowerSupply.SrPsuHeartBeat, cg.pw(15751) },
            { SrPowerSupply.SrPsuLastGasp, cg.pw(15797) },
            { AuxPowerSupply.AuxSupplyVoltage, cg.pw(15780) },
            { TunableWhite.ConfigurationMethod, cg.pw(15827) },
            { TunableWhite.CoolX, cg.pw(15823) },
            { TunableWhite.CoolY, cg.pw(15817) },
            { TunableWhite.TcPhysicalCoolest, cg.pw(15859) },
            { TunableWhite.CoolRatedLm, cg.pw(15841) },
            { TunableWhite.CoolRatedCurrent, cg.pw(15637) },
            { TunableWhite.WarmX, cg.pw(15620) },
            { TunableWhite.WarmY, cg.pw(15630) },
            { TunableWhite.TcPhysicalWarmest, cg.pw(15624) },
            { TunableWhite.WarmRatedLm, cg.pw(15654) },
            { TunableWhite.WarmRatedCurrent, cg.pw(15658) },
            { TunableWhite.LightOutputOverTc, cg.pw(15705) },
            { TunableWhite.PowerOnTc, cg.pw(15735) },
            { TunableWhite.CoolLANRALIN, cg.pw(15741) },
            { TunableWhite.WarmLANRALIN, cg.pw(15717) },
            { TunableWhite.DutyCycles, cg.pw(15725) },
            { TunableWhite.DutyCycle, cg.pw(15506) },
            { TunableWhite.Mirek, cg.pw(15512) },
            { TunableWhite.TcCoolest, cg.pw(15490) },
            { TunableWhite.TcWarmest, cg.pw(15496) },
            { TunableWhite.SystemFailureTc, cg.pw(15550) },
            { TunableWhite.CoolTc, cg.pw(15534) },
            { TunableWhite.WarmTc, cg.pw(15575) },
            { TunableWhite.CoolLedLm, cg.pw(15568) },
            { TunableWhite.WarmLedLm, cg.pw(15558) },
            { TunableWhite.CoolLedLanralin, cg.pw(15564) },
            { TunableWhite.WarmLedLanralin, cg.pw(15601) },
            { TunableWhite.TcOffset, cg.pw(15590) },
            { TunableWhite.TcOffsetValues, cg.pw(15597) },
            { TunableWhite.FlexTuneProperties, cg.pw(15388) },
            { FccRed.FRTExecutionState, cg.pw(15369) },
            { FccRed.FRTTestId, cg.pw(15399) },
            { FccRed.WirelessInterface, cg.pw(15405) },
            { FccRed.Channel, cg.pw(15451) },
            { FccRed.LightLevel, cg.pw(11790) },
            { TxPower.TxPower, cg.pw(15427) },
            { TouchAndDim.TWEnabled, cg.pw(15434) },
            { TouchAndDim.PowerOnCCT, cg.pw(15487) },
            { Dali207.FastFadeTime, cg.pw(15458) },
            { Dali207.DimmingCurve, cg.pw(16275) },
            { Dali209.PowerOnCCTDali209, cg.pw(16261) },
            { Dali209.SystemFailureCCT, cg.pw(16264) },
            { Dali209.CCTCoolest, cg.pw(16293) },
            { Dali209.CCTWarmest, cg.pw(16297) },
            { Dali209.CCTStep, cg.pw(16349) },
            { Dali209.Scene0Dali209, cg.pw(16330) },
            { Dali209.Scene1Dali209, cg.pw(16382) },
            { Dali209.Scene2Dali209, cg.pw(16354) },
            { Dali209.Scene3Dali209, cg.pw(16150) },
            { Dali209.Scene4Dali209, cg.pw(16154) },
            { Dali209.Scene5Dali209, cg.pw(16142) },
            { Dali209.Scene6Dali209, cg.pw(16178) },
            { Dali209.Scene7Dali209, cg.pw(16166) },
            { Dali209.Scene8Dali209, cg.pw(16170) },
            { Dali209.Scene9Dali209, cg.pw(16222) },
            { Dali209.Scene10Dali209, cg.pw(16194) },
            { Dali209.Scene11Dali209, cg.pw(16245) },
            { Dali209.Scene12Dali209, cg.pw(16248) },
            { Dali209.Scene13Dali209, cg.pw(16235) },
            { Dali209.Scene14Dali209, cg.pw(16030) },
            { Dali209.Scene15Dali209, cg.pw(16001) },
            { MultiConfigMode.ConfigurationMode, cg.pw(16052) },
            { MultiConfigMode.MultiConfigValues, cg.pw(16032) },
            { MultiConfigMode.DefaultConfigurationMode, cg.pw(16092) },
            { MultiConfigMode.OneOf207, cg.pw(16115) },
            { MultiConfigMode.TwoOf207, cg.pw(16125) },
            { MultiConfigMode.ThreeOf207, cg.pw(16103) },
            { MultiConfigMode.FourOf207, cg.pw(16097) },
            { MultiConfigMode.OneOf209TC, cg.pw(16107) },
            { MultiConfigMode.TwoOf209TC, cg.pw(15891) },
            { MultiConfigMode.OneOf209RGBWAF, cg.pw(15899) },
            { MultiConfigMode.OneOf209RGBWAFPlusXY, cg.pw(15887) },
            { MultiConfigMode.OneOf207PlusOneOf209TC, cg.pw(15929) },
            { Dali207DC.Channel1FastFadeTime, cg.pw(15913) },
            { Dali207DC.Channel1DimmingCurve, cg.pw(15936) },
            { Dali207DC.Channel2FastFadeTime, cg.pw(15992) },
            { Dali207DC.Channel2DimmingCurve, cg.pw(14751) },
            { Dali207DC.Channel1Dali207DC, cg.pw(14775) },
            { Dali207DC.Channel2Dali207DC, cg.pw(14753) },
            { Dali207DC.Dali207DCChannelValues, cg.pw(14811) },
            { SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled, cg.pw(14833) }
        };

        /// <summary>
        /// This builds one instance per listed property during type initialization, and those same
        /// objects are returned by GetFeatureByLongName for the life of the process. Every lookup
        /// scans the list in this written order and keeps the first match, so position decides
        /// which feature wins when ids or long names collide.
        /// </summary>
        private static readonly List<IFeatures> _features = new List<IFeatures>
        {
            ActiLumeGeneral, ActiLumeMode, ActiLumeScene, ActiLumeGarraNixeneral, ActiLumeWirelessMode, ActiLumeWiredGeneral, ActiLumeWiredScene, ActiveCooling, Briretec, BriretecMin, AmpDim, AmpDimLed, Lanralin, LanralinMultiChannel, AuxPowerSupply, BurnIn, CctMultiChannel, Clo, CloHid, CloLite, CloMultiChannel, CloDualChannel, CodedLight, CodedLightPwm, CodedLightInjector, CodedLightRandomize, ComBox, ComBoxReadOnly, ControlsInterfaceSelection, CorridorMode, ControlsIndoorProp, CodedMains, CodedMainsReceiver, Dali102, Dali102DC, Dali202, Dali207, Dali207DC, Dali209, DaliPowerSupply, DeviceInfo, Diagnostics, DiagnosticsEmergency, DiagnosticsLed, DiagnosticsLedSubset1, DiagnosticsLedSubset2, DiagnosticsLedSubset3, DiagnosticsLedSubset4, DiagnosticsMotorController, DiiAEnergyMeter, DiiAActiveEnergy, DiiAApparentEnergy, DiiAReactiveEnergy, DiiALoadSideEnergy, DiiADiagnostics, DiiADiagnosticsControlGear, DiiADiagnosticsLightSource, DiiADiagnosticsLuminaireMaintenance, DloDls, DynadimLed, Dynadim, DynadimmerDualChannel, DriverAddressing, DriverTemperatureProtection, DwellTime, EcoFactoryLink, Emergency, Eol, EnergyMeter, Fcc, FccRed, FieldTaskTuning, FttOsdh, GenericLampSelection, InterfaceSelection, LampSelection, Lcu2070, Lcu2071, LedIndoorProp, LineSwitch, Lpt, Zenmetix, LumiStep, MinDimLevel, MinDimLevelOneToTenVolt, MotorControl, FenraraIndoor, FenraraOutdoor, FenraraLite, NtcOnLedSet, OccupancyDaylight, OemTraceability, OsGlb, Owp, PowerBox, QuickLampStart, RemoteSoftwareUpdate, ResetModulesValuesCommand, StartUpFadeTime, SrBridgeLoadSpecification, SrBridgeRelaySwitchedOutput, SrBridgeZtvOutput, SrPowerSupply, StepDimming, SoftwareUpdate, TouchAndDim, SelfContainedEmergency, WorkingHours, TunableWhite, MultiConfigMode, TxPower, LanralinDualChannel
        };

        /// <summary>
        /// Exact-match lookup in _readableNames with no fallback. The caller must pass one of the
        /// key texts built there.
        /// </summary>
        public static string GetDisplayName(string featureName)
        {
            // The Dictionary indexer throws KeyNotFoundException for an unknown name and
            // ArgumentNullException for null, rather than returning a default.
            return _readableNames[featureName];
        }

        /// <summary>
        /// This scans _features for descriptors whose FeatureId equals the argument under ==. It
        /// returns the LongName of the first match in list order, or null when none matches.
        /// </summary>
        public static string GetLongNameByFeatureId(string featureId)
        {
            // ToList collects every match, even though only the first is used. The list holds the
            // objects from _features, not copies made by the property getters.
            var features = _features.Where(x => x.FeatureId == featureId).ToList();
            // An empty result covers both an unknown id and a null id when no feature's FeatureId
            // compares equal to null.
            if (!features.Any())
            {
                return null;
            }

            // If, say, the id matched two entries with long names "A" and "B" in that list order,
            // "A" is returned.
            return features.First().LongName;
        }

        /// <summary>
        /// This works like GetLongNameByFeatureId but returns ShortName: null when nothing matches,
        /// otherwise the first match in list order.
        /// </summary>
        public static string GetShortNameByFeatureId(string featureId)
        {
            var features = _features.Where(x => x.FeatureId == featureId).ToList();
            if (!features.Any())
            {
                return null;
            }

            return features.First().ShortName;
        }

        /// <summary>
        /// This returns the first matching feature's OwpExtendedShortName, falling back to its
        /// ShortName when that value is empty. It returns null when no feature has the id.
        /// </summary>
        public static string GetOwpExtendedShortNameByFeatureId(string featureId)
        {
            // The match is found the same way as in GetLongNameByFeatureId, so the same list-order
            // tie rule applies.
            var features = _features.Where(x => x.FeatureId == featureId).ToList();
            if (!features.Any())
            {
                return null;
            }

            // Only the exact empty string triggers the fallback. A null OwpExtendedShortName is
            // not equal to string.Empty, so it is returned as null. For example, if
            // OwpExtendedShortName is "" and ShortName is "ABC", the result is "ABC"; if it is
            // "ABC-2", then "ABC-2" is returned.
            if (features.First().OwpExtendedShortName != string.Empty)
            {
                return features.First().OwpExtendedShortName;
            }

            // This is reached only when the extended name is exactly empty.
            return features.First().ShortName;
        }

        /// <summary>
        /// This returns the first entry in _features whose LongName equals the argument, or null
        /// when none does. The result is the shared instance held by the list, not a new object, so
        /// changes made to it are seen by later lookups.
        /// </summary>
        public static IFeatures GetFeatureByLongName(string longName)
        {
            // FirstOrDefault stops at the first match. Entries after it with the same long name
            // are never returned.
            return _features.FirstOrDefault(f => f.LongName == longName);
        }

        /// <summary>
        /// Readable names of feature values; each reads as its own member name.
        /// </summary>
        public static class Strings
        {
            /// <summary>
            /// The getter returns a literal equal to the property's own name, so it and
            /// nameof(Strings.RawMinDimLevel) give the same text.
            /// </summary>
            public static string RawMinDimLevel
            {
                get { return "RawMinDimLevel"; }
            }
        }
    }
}
