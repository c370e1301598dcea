/*
 * Copies a device's reported feature properties onto the indoor feature's view model.
 * ApplyProperties checks the model, then casts the property set separately for each of two private
 * helpers, and both helpers accept a property set that lacks the indoor interface. The first
 * helper replaces the list of selectable sensors using shared Resources values. The second sets
 * version- and installation-dependent flags, then copies each configuration value the device
 * reported. Nothing is returned; every effect is a write on the given model.
 */
using System;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using DeviceLayerInterface;

namespace FeatureFenraraIndoor
{
    /// <summary>
    /// Fills an FENRARAIndoorViewModelData from device-reported properties. The sensor list is built
    /// first, then the configuration values.
    /// </summary>
    internal static class FenraraIndoorBinder
    {
        /// <summary>
        /// A null model raises ArgumentException, and a model of another type raises
        /// InvalidCastException naming its FeatureId; properties may be null or of any type.
        /// </summary>
        internal static void ApplyProperties(IDeviceProperties properties, FeatureViewModel model)
        {
            if (model == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }


            FENRARAIndoorViewModelData viewModel = model as FENRARAIndoorViewModelData;

            if (viewModel == null)
            {
                    throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
                  
            }

            // The as-cast yields null when properties is null or lacks the indoor interface; each
            // helper then skips its property reads, though the configuration helper still sets its
            // flags.
            updatePropertiesFromView(properties as IPropertiesFenraraIndoor, viewModel); 

           updateConfigurationPropertiesFromView(properties as IPropertiesFenraraIndoor, viewModel);


        }

        private static void updateConfigurationPropertiesFromView(IPropertiesFenraraIndoor properties, FENRARAIndoorViewModelData model)
        {

            // HasEnabled starts from the fixtures installation check and, for FeatureVersion above
            // 0x105, is replaced by a check against another installation; e.g. 0x106 takes the
            // second check and leaves HasLedLightEngines alone, while 0x108 also sets
            // HasLedLightEngines from the installation.
            model.HasEnabled = (Resources.InstallationId != (InstallationIds)GlobalEtapeTestIds.ETAPE_INSTALLATIONID_H350_FIXTURES);
            if ((model.FeatureVersion > 0x105 ) )
            {
                model.HasEnabled = (Resources.InstallationId != (InstallationIds)GlobalEtapeTestIds.ETAPE_INSTALLATIONID_RADIOHELSINKI_430);
                if (model.FeatureVersion > 0x107)
                {
                    model.HasLedLightEngines = (Resources.InstallationId == (InstallationIds)GlobalEtapeTestIds.ETAPE_INSTALLATIONID_H350_FIXTURES);
                }
            }


            // Properties is null when the device object does not implement IPropertiesFenraraIndoor.
            // Then only the version-based flags above are applied. Each property below is also
            // optional, and a null one leaves its model value unchanged.
            if (properties != null)
            {
             // Each assignment below writes to the Value of an existing model member, so those
             // members must already be created on the model before this runs.
             if (properties.ShutdownTemperatureFenraraConfigurable != null)
            {
                model.HasTurnOffPoint.Value = (bool)properties.ShutdownTemperatureFenraraConfigurable;
            }

            if (properties.DimStartStopDelta != null)
            {
                model.MinValueDistance.Value = (int)properties.DimStartStopDelta;
            }

            // A reported HasLedLightEngines overrides the installation-derived value above and
            // also seeds LightEnginesEnabled, which a reported LightEnginesEnabled further down
            // then overwrites.
            if (properties.HasLedLightEngines != null)
            {
                model.HasLedLightEngines = (bool)properties.HasLedLightEngines;
                    model.LightEnginesEnabled.Value = model.HasLedLightEngines;
            }

            // Dimlevel near the end writes the same DimLevel.Min later, so it wins when both are
            // reported.
            if (properties.MinimumDimLevel != null)
            {         
                    model.Schedule.DimLevel.Min = (int)properties.MinimumDimLevel;
            }

                if (properties.FenraraEnabled != null)
                {
                    model.FeatureEnabled = (bool)properties.FenraraEnabled;
                }

                if (properties.LightEnginesEnabled != null)
                {
                    model.LightEnginesEnabled.Value = (bool)properties.LightEnginesEnabled;
                }

                if (properties.NtcSelectedIndex != null)
                {
                    model.SelectedResistanceIndex.Value = (int)properties.NtcSelectedIndex;
                }

                if (properties.Beta != null)
                {
                    model.BetaValue.Value = (int)properties.Beta;
                }

                if (properties.Resistance != null)
                {
                    model.ResistanceValue.Value = (int)properties.Resistance;
                }
                // Start and stop dim each set Startstopdimhasvalue from the same property, so
                // reporting either one sets the flag.
                if (properties.Startdim != null)
                {
                    model.Startstopdimhasvalue = (bool)properties.Startstopdimhasvalue;
                    model.Schedule.RStartDim.Value = (int) properties.Startdim;
                }
                if (properties.Stopdim != null)
                {
                    model.Startstopdimhasvalue = (bool)properties.Startstopdimhasvalue;
                    model.Schedule.RStopDim.Value = (int)properties.Stopdim;
                }


                if ((properties.Shutdown != null))
                {
                    model.Schedule.RTurnOff.Value = (int)properties.Shutdown;
                }

                if ((properties.Dimlevel != null))
                {
                    model.Schedule.DimLevel.Min = (int)properties.Dimlevel;
                }
            }

        }
        private static void updatePropertiesFromView(IPropertiesFenraraIndoor properties, FENRARAIndoorViewModelData model)
        {
            // A null property set leaves AvailableResistances as it was; otherwise the list is
            // replaced by a fresh one, which is empty when no sensor is selectable.
            if ((properties != null)){ 

                List<FenraraIndoorResistance> resistanceList = new List<FenraraIndoorResistance>();

                // Sensors are appended in order 1 to 4, skipping unreported or unselectable ones,
                // so list positions need not match sensor numbers: with only sensors 2 and 4
                // selectable, sensor 2 sits at index 0 and sensor 4 at index 1.
                if (properties.Ntc1Selectable != null)
                {
                    if ((bool)properties.Ntc1Selectable)
                    {
                        // Each entry takes its type, beta, resistance and turn-off point from the
                        // shared Resources values rather than from the device properties; the
                        // device only decides whether the entry is added.
                        resistanceList.Add(new FenraraIndoorResistance((FENRARAIndoorViewModelData.NtcOptions)Resources.SnsrType1, Resources.BetaSns1, Resources.ResSns1, Resources.TurnoffPoint, (Resources.SnsrType1 != 0)));
                    }
                   
                }
                if (properties.Ntc2Selectable != null)
                {
                    if ((bool)properties.Ntc2Selectable)
                    {
                        resistanceList.Add(new FenraraIndoorResistance((FENRARAIndoorViewModelData.NtcOptions)Resources.SnsrType2, Resources.BetaSns2, Resources.ResSns2, Resources.TurnoffPointSns2, (Resources.SnsrType1 != 0)));
                    }

                }

                if (properties.Ntc3Selectable != null)
                {
                    if ((bool)properties.Ntc3Selectable)
                    {
                        resistanceList.Add(new FenraraIndoorResistance((FENRARAIndoorViewModelData.NtcOptions)Resources.SnsrType3, Resources.BetaSns3, Resources.ResSns3, Resources.TurnoffPoint, (Resources.SnsrType1 != 0)));
                    }

                }

                if (properties.Ntc4Selectable != null)
                {
                    if ((bool)properties.Ntc4Selectable)
                    {
                        resistanceList.Add(new FenraraIndoorResistance((FENRARAIndoorViewModelData.NtcOptions)Resources.SnsrType4, Resources.BetaSns4, Resources.ResSns4, Resources.TurnoffPoint, (Resources.SnsrType1 != 0)));
                    }
                }
                
               

                model.AvailableResistances = resistanceList;
            }
        }
    }
}
