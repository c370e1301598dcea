/*
 * Turns a feature identifier string into a FeatureCode by testing it against the FeatureId member
 * of each feature type brought in from Utility.FeatureSet through the static using. The tests form
 * a single if/else-if chain, so the first branch that matches decides the result and no later
 * branch is evaluated. Most identifiers map one-to-one, but a few branches accept two or three
 * identifiers and return one shared code. A name that matches no branch produces null rather than
 * an exception, so callers must check the nullable result before using it.
 */
using static Utility.FeatureSet;

/// <summary>
/// Stateless static helper: it keeps no fields and reads only the FeatureId values of the imported
/// feature types, so calls can be made in any order and never affect one another.
/// </summary>
internal static class FeatureMapper
{
    /// <summary>
    /// Retrieve the associated feature code given a feature id
    /// </summary>
    /// <param name="featureName">Feature name</param>
    /// <returns>Feature code associated to feature id. Null if not found</returns>
    internal static FeatureCode? FromFeatureId(string featureName)
    {
        // This first comparison starts a sequential scan. An unknown name is compared against
        // every listed identifier before reaching the final null, so lookup cost grows with the
        // length of the chain. If two imported types ever shared a FeatureId, the branch nearer
        // the top would win, so reordering branches could change the result.
        if (featureName == ActiLumeGeneral.FeatureId)
        {
            // The ActiLume branches are grouped here: the plain, wireless and wired variants each
            // map to their own General, Mode and Scene codes.
            return FeatureCode.V1ActiLumeXGeneral;
        }
        else if (featureName == ActiLumeMode.FeatureId)
        {
            return FeatureCode.V1ActiLumeXMode;
        }
        else if (featureName == ActiLumeScene.FeatureId)
        {
            return FeatureCode.V1ActiLumeXScene;
        }
        else if (featureName == ActiLumeGarraNixeneral.FeatureId)
        {
            // The ActiLumeGarraNixeneral identifier is matched exactly as named and returns the
            // wireless general code, V1ActiLumeWXGeneral, placed between the plain ActiLume scene
            // branch and the wireless mode branch.
            return FeatureCode.V1ActiLumeWXGeneral;
        }
        else if (featureName == ActiLumeWirelessMode.FeatureId)
        {
            return FeatureCode.V1ActiLumeWXMode;
        }
        else if (featureName == ActiLumeWiredGeneral.FeatureId)
        {
            return FeatureCode.V1ActiLumeWdXGeneral;
        }
        else if (featureName == ActiLumeWiredMode.FeatureId)
        {
            return FeatureCode.V1ActiLumeWdXMode;
        }
        else if (featureName == ActiLumeWiredScene.FeatureId)
        {
            return FeatureCode.V1ActiLumeWdXScene;
        }
        else if (featureName == ActiveCooling.FeatureId)
        {
            return FeatureCode.V1ActiveCooling;
        }
        else if (featureName == Briretec.FeatureId)
        {
            return FeatureCode.V1Briretec;
        }
        else if (featureName == Lanralin.FeatureId)
        {
            return FeatureCode.V1Lanralin;
        }
        else if (featureName == LanralinMultiChannel.FeatureId)
        {
            return FeatureCode.V1LanralinMultiChannel;
        }
        else if (featureName == LanralinDualChannel.FeatureId)
        {
            return FeatureCode.V1LanralinDualChannel;
        }
        else if (featureName == BriretecMin.FeatureId)
        {
            return FeatureCode.V1BriretecMin;
        }
        else if ((featureName == AmpDim.FeatureId) || (featureName == AmpDimLed.FeatureId))
        {
            // First branch that folds two identifiers into one code. For example, an input equal
            // to AmpDimLed.FeatureId fails every earlier test, fails the AmpDim half of this
            // condition, matches the second operand and returns V1AmpDim, the same value an
            // AmpDim.FeatureId input produces. The mapping therefore cannot be reversed to recover
            // which identifier was given.
            return FeatureCode.V1AmpDim;
        }
        else if (featureName == AuxPowerSupply.FeatureId)
        {
            return FeatureCode.V1AuxPowerSupply;
        }
        else if (featureName == BurnIn.FeatureId)
        {
            return FeatureCode.V1BurnIn;
        }
        else if (featureName == CctMultiChannel.FeatureId)
        {
            return FeatureCode.V1CctMultiChannel;
        }
        else if ((featureName == Clo.FeatureId) || (featureName == CloHid.FeatureId))
        {
            // Clo and CloHid both return V1Clo. CloMultiChannel, CloDualChannel and CloLite are
            // tested in their own branches below and keep separate codes.
            return FeatureCode.V1Clo;
        }
        else if (featureName == CloMultiChannel.FeatureId)
        {
            return FeatureCode.V1CloMultiChannel;
        }
        else if (featureName == CloDualChannel.FeatureId)
        {
            return FeatureCode.V1CloDualChannel;
        }
        else if (featureName == CloLite.FeatureId)
        {
            return FeatureCode.V1CloLite;
        }
        else if (featureName == CodedLight.FeatureId)
        {
            return FeatureCode.V1CodedLight;
        }
        else if (featureName == CodedLightInjector.FeatureId)
        {
            return FeatureCode.V1CodedLightInjector;
        }
        else if (featureName == CodedLightPwm.FeatureId)
        {
            return FeatureCode.V1CodedLightPwm;
        }
        else if (featureName == CodedLightRandomize.FeatureId)
        {
            return FeatureCode.V1CodedLightRandomize;
        }
        else if (featureName == CodedMains.FeatureId)
        {
            return FeatureCode.V1CodedMains;
        }
        else if (featureName == CodedMainsReceiver.FeatureId)
        {
            return FeatureCode.V1CodedMainsReceiver;
        }
        else if (featureName == ComBox.FeatureId)
        {
            return FeatureCode.V1ComBox;
        }
        else if (featureName == ComBoxReadOnly.FeatureId)
        {
            return FeatureCode.V1ComBoxReadOnly;
        }
        else if (featureName == CorridorMode.FeatureId)
        {
            return FeatureCode.V1CorridorMode;
        }
        else if (featureName == Dali102.FeatureId)
        {
            // The DALI branches each return a distinct code, including the DC variants of 102 and
            // 207. Dali209 and DaliPowerSupply follow as separate entries.
            return FeatureCode.V1Dali102;
        }
        else if (featureName == Dali202.FeatureId)
        {
            return FeatureCode.V1Dali202;
        }
        else if (featureName == Dali207.FeatureId)
        {
            return FeatureCode.V1Dali207;
        }
        else if (featureName == Dali207DC.FeatureId)
        {
            return FeatureCode.V1Dali207DC;
        }
        else if (featureName == Dali102DC.FeatureId)
        {
            return FeatureCode.V1Dali102DC;
        }
        else if (featureName == Dali209.FeatureId)
        {
            return FeatureCode.V1Dali209;
        }
        else if (featureName == DaliPowerSupply.FeatureId)
        {
            return FeatureCode.V1DaliPowerSupply;
        }
        else if (featureName == DeviceInfo.FeatureId)
        {
            return FeatureCode.V1DeviceInfo;
        }
        else if (featureName == DiagnosticsEmergency.FeatureId)
        {
            return FeatureCode.V1DiagnosticsEmergency;
        }
        else if ((featureName == DiagnosticsLed.FeatureId) || (featureName == Diagnostics.FeatureId))
        {
            // Both DiagnosticsLed and the plain Diagnostics identifier return V1DiagnosticsLed.
            // The emergency and motor-controller diagnostics are tested in the neighbouring
            // branches and keep their own codes.
            return FeatureCode.V1DiagnosticsLed;
        }
        else if (featureName == DiagnosticsMotorController.FeatureId)
        {
            return FeatureCode.V1DiagnosticsMotorController;
        }
        else if (featureName == DiiADiagnostics.FeatureId)
        {
            // DiiADiagnostics returns the code spelled V1Diia. The luminaire-maintenance and
            // energy-meter variants that follow have separate codes.
            return FeatureCode.V1Diia;
        }
        else if (featureName == DiiADiagnosticsLuminaireMaintenance.FeatureId)
        {
            return FeatureCode.V1DiiALuminaireMaintenance;
        }
        else if (featureName == DiiAEnergyMeter.FeatureId)
        {
            return FeatureCode.V1DiiAEnergyMeter;
        }
        else if (featureName == DloDls.FeatureId)
        {
            return FeatureCode.V1DloDls;
        }
        else if (featureName == DriverAddressing.FeatureId)
        {
            return FeatureCode.V1DriverAddressing;
        }
        else if (featureName == DriverTemperatureProtection.FeatureId)
        {
            return FeatureCode.V1DriverTemperatureProtection;
        }
        else if (featureName == DtlLock.FeatureId)
        {
            return FeatureCode.V1DtlLock;
        }
        else if (featureName == DtlUnlock.FeatureId)
        {
            return FeatureCode.V1DtlUnlock;
        }
        else if (featureName == DwellTime.FeatureId)
        {
            return FeatureCode.V1DwellTime;
        }
        else if ((featureName == Dynadim.FeatureId) || (featureName == DynadimLed.FeatureId))
        {
            // Dynadim and DynadimLed share V1Dynadimmer. DynadimmerDualChannel, tested next, gets
            // its own code, so the dual-channel variant is not folded in.
            return FeatureCode.V1Dynadimmer;
        }
        else if (featureName == DynadimmerDualChannel.FeatureId)
        {
            return FeatureCode.V1DynadimmerDualChannel;
        }
        else if (featureName == EcoFactoryLink.FeatureId)
        {
            return FeatureCode.V1EcoFactoryLink;
        }
        else if (featureName == Emergency.FeatureId)
        {
            return FeatureCode.V1Emergency;
        }
        else if (featureName == EnergyMeter.FeatureId)
        {
            return FeatureCode.V1EnergyMeter;
        }
        else if (featureName == Eol.FeatureId)
        {
            return FeatureCode.V1Eol;
        }
        else if (featureName == Fcc.FeatureId)
        {
            return FeatureCode.V1Fcc;
        }
        else if (featureName == FccRed.FeatureId)
        {
            return FeatureCode.V1FccRed;
        }
        else if (featureName == FieldTaskTuning.FeatureId)
        {
            return FeatureCode.V1FieldTaskTuning;
        }
        else if (featureName == FttOsdh.FeatureId)
        {
            return FeatureCode.V1FttOsdh;
        }
        else if ((featureName == InterfaceSelection.FeatureId) || (featureName == ControlsInterfaceSelection.FeatureId))
        {
            // Either InterfaceSelection or ControlsInterfaceSelection returns
            // V1InterfaceSelection.
            return FeatureCode.V1InterfaceSelection;
        }
        else if ((featureName == GenericLampSelection.FeatureId) || (featureName == LampSelection.FeatureId))
        {
            // GenericLampSelection and LampSelection both return V1LampSelection.
            return FeatureCode.V1LampSelection;
        }
        else if (featureName == Lcu2070.FeatureId)
        {
            return FeatureCode.V1Lcu2070;
        }
        else if (featureName == Lcu2071.FeatureId)
        {
            return FeatureCode.V1Lcu2071;
        }
        else if (featureName == LineSwitch.FeatureId)
        {
            return FeatureCode.V1LineSwitch;
        }
        else if (featureName == Zenmetix.FeatureId)
        {
            return FeatureCode.V1Zenmetix;
        }
        else if (featureName == Lpt.FeatureId)
        {
            return FeatureCode.V1Lpt;
        }
        else if (featureName == LumiStep.FeatureId)
        {
            return FeatureCode.V1LumiStep;
        }
        else if (featureName == MinDimLevel.FeatureId)
        {
            return FeatureCode.V1MinDimLevel;
        }
        else if (featureName == MinDimLevelOneToTenVolt.FeatureId)
        {
            return FeatureCode.V1MinDimLevelOneToTenVolt;
        }
        else if (featureName == MotorControl.FeatureId)
        {
            return FeatureCode.V1MotorControl;
        }
        else if ((featureName == FenraraIndoor.FeatureId) || (featureName == FenraraOutdoor.FeatureId) || (featureName == FenraraLite.FeatureId))
        {
            // This is the widest merge in the chain. Any of the three Fenrara identifiers, indoor,
            // outdoor or lite, returns V1Fenrara, so which of the three was given is lost after
            // mapping.
            return FeatureCode.V1Fenrara;
        }
        else if (featureName == MultiConfigMode.FeatureId)
        {
            return FeatureCode.V1MultiConfigMode;
        }
        else if (featureName == NtcOnLedSet.FeatureId)
        {
            return FeatureCode.V1NtcOnLedSet;
        }
        else if (featureName == OccupancyDaylight.FeatureId)
        {
            return FeatureCode.V1OccupancyDaylight;
        }
        else if (featureName == OemTraceability.FeatureId)
        {
            return FeatureCode.V1OemTraceability;
        }
        else if (featureName == OsGlb.FeatureId)
        {
            return FeatureCode.V1OsGlb;
        }
        else if (featureName == Owp.FeatureId)
        {
            return FeatureCode.V1Owp;
        }
        else if (featureName == PowerBox.FeatureId)
        {
            return FeatureCode.V1PowerBox;
        }
        else if (featureName == QuickLampStart.FeatureId)
        {
            return FeatureCode.V1QuickLampStart;
        }
        else if (featureName == ResetModulesValuesCommand.FeatureId)
        {
            // ResetModulesValuesCommand is matched through its FeatureId like every other entry
            // and returns V1ResetModulesValues.
            return FeatureCode.V1ResetModulesValues;
        }
        else if (featureName == SrBridgeLoadSpecification.FeatureId)
        {
            return FeatureCode.V1SrBridgeLoadSpecification;
        }
        else if (featureName == SrBridgeRelaySwitchedOutput.FeatureId)
        {
            return FeatureCode.V1SrBridgeRelaySwitchedOutput;
        }
        else if (featureName == SrBridgeZtvOutput.FeatureId)
        {
            return FeatureCode.V1SrBridgeZtvOutput;
        }
        else if (featureName == SrPowerSupply.FeatureId)
        {
            return FeatureCode.V1SrPowerSupply;
        }
        else if (featureName == StartUpFadeTime.FeatureId)
        {
            // The StartUpFadeTime type maps to the code named V1StartFadeUpTimeFeature. The two
            // names differ in word order, so searches across both sides need both spellings.
            return FeatureCode.V1StartFadeUpTimeFeature;
        }
        else if (featureName == StepDimming.FeatureId)
        {
            return FeatureCode.V1StepDimming;
        }
        else if (featureName == SelfContainedEmergency.FeatureId)
        {
            return FeatureCode.V1SelfContainedEmergency;
        }
        else if (featureName == TouchAndDim.FeatureId)
        {
            return FeatureCode.V1TouchAndDim;
        }
        else if (featureName == TunableWhite.FeatureId)
        {
            return FeatureCode.V1TunableWhite;
        }
        else if (featureName == TxPower.FeatureId)
        {
            return FeatureCode.V1TxPower;
        }
        else if (featureName == WorkingHours.FeatureId)
        {
            return FeatureCode.V1WorkingHours;
        }
        // Reached only when every comparison above has failed. A new feature type therefore needs
        // its own branch above this line, or its identifier will keep returning null here.
        return null;
    }
}
