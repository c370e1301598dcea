/*
 * Builds a Featureparameters description of a device from what the device reports about itself.
 * For each of eight known feature ids found in device.Features, one builder reads values from
 * device.DeviceProperties and returns a Feature made of named parameters whose values are strings
 * produced by ToString. The builders share no state and run independently. The order of the checks
 * in GetFeatureParameters fixes the order of the Features in the result. A device-level parameter
 * set is attached whatever features are present.
 */
using DevLayer;
using System.Collections.Generic;
using System.Linq;

using DeviceLayerInterface;

namespace MultiOne.Forms.VirtualDevice
{
    internal static class ParameterFileCreator
    {
        /// <summary>
        /// A device that reports none of the eight ids still gets a result, with an empty Features
        /// array plus DeviceParameters. Any stops at the first match, so repeated entries with one
        /// id still produce a single Feature. Each check rescans device.Features.
        /// </summary>
        internal static Featureparameters GetFeatureParameters(IDevice device)
        {
            List<Feature> features = new List<Feature>();

            // Matching uses FeatureId only, compared against the Utility.FeatureSet entries.
            if (device.Features.Any(f => f.FeatureId == Utility.FeatureSet.Lanralin.FeatureId))
            {
                var lanralinParams = CreateLanralinParams(device);
                features.Add(lanralinParams);
            }

            if (device.Features.Any(f => f.FeatureId == Utility.FeatureSet.Briretec.FeatureId))
            {
                var briretecParams = CreateBriretecParams(device);
                features.Add(briretecParams);
            }

            if (device.Features.Any(f => f.FeatureId == Utility.FeatureSet.FenraraIndoor.FeatureId))
            {
                var fenraraParams = CreateFenraraParams(device);
                features.Add(fenraraParams);
            }

            if (device.Features.Any(f => f.FeatureId == Utility.FeatureSet.Clo.FeatureId))
            {
                var cloParams = CreateCloParams(device);
                features.Add(cloParams);
            }

            if (device.Features.Any(f => f.FeatureId == Utility.FeatureSet.StartUpFadeTime.FeatureId))
            {
                // The StartUpFadeTime id produces a Feature named StartFadeUpTime, so output names
                // need not match the FeatureSet member names. FenraraIndoor becomes FENRARAIndoor
                // and Dynadim becomes Dynadimmer in the same way.
                var astParams = CreateAstParams(device);
                features.Add(astParams);
            }

            if (device.Features.Any(f => f.FeatureId == Utility.FeatureSet.Dynadim.FeatureId))
            {
                var dynadimmerParams = CreateDynadimmerParams(device);
                features.Add(dynadimmerParams);
            }

            if (device.Features.Any(f => f.FeatureId == Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
            {
                var oneTenVoltParams = CreateOneTenVoltParams(device);
                features.Add(oneTenVoltParams);
            }

            if (device.Features.Any(f => f.FeatureId == Utility.FeatureSet.EnergyMeter.FeatureId))
            {
                var energyMeterParams = CreateEnergyMeterParams(device);
                features.Add(energyMeterParams);
            }

            // The Features array keeps the order in which the checks above added entries.
            return new Featureparameters
            {
                Features = features.ToArray(),
                DeviceParameters = GetDeviceParameters(device)
            };
        }

        /// <summary>
        /// Both limits are written without a null check, so this Feature always has exactly two
        /// parameters.
        /// </summary>
        private static Feature CreateLanralinParams(IDevice device)
        {
            // LANRALIN lists Min before Max even though Max is built first. BRIRETEC, by contrast, lists Max
            // first, so readers should look parameters up by name, not by position.
            Param max = new Param { Name = "Max", Value = device.DeviceProperties.LanralinMaxCurrent.ToString() };
            Param min = new Param { Name = "Min", Value = device.DeviceProperties.LanralinMinCurrent.ToString() };
            return new Feature
            {
                Name = "LANRALIN",
                Parameters = new[] { min, max }
            };
        }

        private static Feature CreateBriretecParams(IDevice device)
        {
            List<Param> parameters = new List<Param>();

            Param max = new Param { Name = "Max", Value = device.DeviceProperties.BriretecValueMax.ToString() };
            Param min = new Param { Name = "Min", Value = device.DeviceProperties.BriretecValueMin.ToString() };
            parameters.Add(max);
            parameters.Add(min);

            // ShowOverride is optional. When it is null the parameter is left out, so BRIRETEC carries
            // only Max and Min.
            if (device.DeviceProperties.ShowOverride != null)
            {
                Param showOverride = new Param { Name = "ShowOverride", Value = device.DeviceProperties.ShowOverride.ToString() };
                parameters.Add(showOverride);
            }

            return new Feature
            {
                Name = "BRIRETEC",
                Parameters = parameters.ToArray()
            };
        }

        private static Feature CreateFenraraParams(IDevice device)
        {
            // DimStartStopDelta and ShutdownTemperatureFenraraConfigurable are written without a
            // null check, while HasLedLightEngines gets a fallback below. As a result this Feature
            // always carries three parameters.
            Param param1 = new Param { Name = "DimStartStopDelta", Value = device.DeviceProperties.DimStartStopDelta.ToString() };
            // A null HasLedLightEngines is written as the literal False, so this parameter is
            // never dropped the way optional parameters are in the other builders.
            string stringVal = device.DeviceProperties.HasLedLightEngines != null ? device.DeviceProperties.HasLedLightEngines.ToString() : "False";
            Param param2 = new Param { Name = "HasLedLightEngines", Value = stringVal };
            Param param3 = new Param { Name = "ShutdownTemperatureFenraraConfigurable", Value = device.DeviceProperties.ShutdownTemperatureFenraraConfigurable.ToString() };
            return new Feature
            {
                Name = "FENRARAIndoor",
                Parameters = new[] { param1, param2, param3 }
            };
        }

        /// <summary>
        /// Each of the two parameters is optional. With both properties null, the CLO Feature is
        /// still returned with an empty Parameters array, because the caller adds it whenever the
        /// id is present.
        /// </summary>
        private static Feature CreateCloParams(IDevice device)
        {
            List<Param> parameters = new List<Param>();
            if (device.DeviceProperties.BurninHoursClipInterval != null)
            {
                Param param1 = new Param { Name = "BurningHoursClipInterval", Value = device.DeviceProperties.BurninHoursClipInterval.ToString() };
                parameters.Add(param1);
            }

            if (device.DeviceProperties.MaxPowerLevel != null)
            {
                Param param2 = new Param { Name = "MaxPowerLevel", Value = device.DeviceProperties.MaxPowerLevel.ToString() };
                parameters.Add(param2);
            }

            return new Feature
            {
                Name = "CLO",
                Parameters = parameters.ToArray()
            };
        }

        /// <summary>
        /// The order is Min then Max, as in LANRALIN, and both values are always written.
        /// </summary>
        private static Feature CreateAstParams(IDevice device)
        {
            Param max = new Param { Name = "Max", Value = device.DeviceProperties.MaximumAstValue.ToString() };
            Param min = new Param { Name = "Min", Value = device.DeviceProperties.MinimumAstValue.ToString() };
            return new Feature
            {
                Name = "StartFadeUpTime",
                Parameters = new[] { min, max }
            };
        }

        /// <summary>
        /// ShowOverride and ShowTimeBased are each optional. The result can hold zero, one or both
        /// of them, always in that order.
        /// </summary>
        private static Feature CreateDynadimmerParams(IDevice device)
        {
            List<Param> parameters = new List<Param>();
            // ShowOverride is read from the same device property as in BRIRETEC. A device with both
            // features gets the same value in each.
            if (device.DeviceProperties.ShowOverride != null)
            {
                Param showOverride = new Param { Name = "ShowOverride", Value = device.DeviceProperties.ShowOverride.ToString() };
                parameters.Add(showOverride);
            }

            if (device.DeviceProperties.ShowTimeBased != null)
            {
                Param showTimeBased = new Param { Name = "ShowTimeBased", Value = device.DeviceProperties.ShowTimeBased.ToString() };
                parameters.Add(showTimeBased);
            }

            return new Feature
            {
                Name = "Dynadimmer",
                Parameters = parameters.ToArray()
            };
        }

        /// <summary>
        /// The two bounds are independent. If the Min property is null and the Max property is set,
        /// the Feature holds only Max. Readers tell these Min and Max apart from the other
        /// features' Min and Max by the Feature name.
        /// </summary>
        private static Feature CreateOneTenVoltParams(IDevice device)
        {
            List<Param> parameters = new List<Param>();
            if (device.DeviceProperties.MinDimLvl1To10VMin != null)
            {
                Param mi = new Param { Name = "Min", Value = device.DeviceProperties.MinDimLvl1To10VMin.ToString() };
                parameters.Add(mi);
            }

            if (device.DeviceProperties.MinDimLvl1To10VMax != null)
            {
                Param ma = new Param { Name = "Max", Value = device.DeviceProperties.MinDimLvl1To10VMax.ToString() };
                parameters.Add(ma);
            }

            return new Feature
            {
                Name = "MinDimLevelOneToTenVolt",
                Parameters = parameters.ToArray()
            };
        }

        /// <summary>
        /// The Feature has at most one parameter. When AutoResetEnergyConsumedEnabled is null,
        /// Parameters is empty, but the EnergyMeter Feature is still included.
        /// </summary>
        private static Feature CreateEnergyMeterParams(IDevice device)
        {
            List<Param> parameters = new List<Param>();
            if (device.DeviceProperties.AutoResetEnergyConsumedEnabled != null)
            {
                Param ra = new Param
                {
                    Name = "AutoResetEnergyConsumedEnabled",
                    Value = device.DeviceProperties.AutoResetEnergyConsumedEnabled.ToString()
                };
                parameters.Add(ra);
            }

            return new Feature
            {
                Name = "EnergyMeter",
                Parameters = parameters.ToArray()
            };
        }

        /// <summary>
        /// The result always holds exactly one parameter, StoreSubmbToNvram, written without a null
        /// check, whatever features the device reports.
        /// </summary>
        private static DeviceParameters GetDeviceParameters(IDevice device)
        {
            Param stoSub = new Param { Name = "StoreSubmbToNvram", Value = device.DeviceProperties.StoreSubmbToNvram.ToString() };
            DeviceParameters result = new DeviceParameters
            {
                Parameters = new[] { stoSub }
            };
            return result;
        }
    }
}
