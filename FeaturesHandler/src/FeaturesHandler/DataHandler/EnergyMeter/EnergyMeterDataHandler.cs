/*
 * Declares the contract for an energy meter data handler: a read and reset pair, an ActionDone
 * event carrying a result, the resulting view model and a script version.
 */
using System;
using System.Dynamic;


using ConversionWrapper;
using DeviceLayerInterface;

using FeaturesHandler.ViewModel;
using FeatureDiagnostics;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.DataHandler;

namespace FeaturesHandler.DataHandler.EnergyMeter
{    public interface IEnergyMeterDataHandler{
        event EventHandler<ResultEventArgs> ActionDone;

        EnergyMeterViewModel EnergyMeterViewModel { get; }

        int ScriptVersion { get; }

        void Read();
        void Reset();
    }
}
