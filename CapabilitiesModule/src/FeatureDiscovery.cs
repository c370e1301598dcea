/*
 * Runs a chained, event-driven discovery of device features and reports completion through
 * FeatureSetDetermined. BeginCapabilityLoad starts the capabilities reader; its completion expands
 * the results and starts the version read, whose completion builds FeatureResults and, if a mode
 * feature is present, starts the mode reader before the final step. Each handler unsubscribes
 * itself first and checks StopToken, so a cancelled run raises the event early, possibly with
 * FeatureResults still null. StopToken should be set before BeginCapabilityLoad so the readers
 * receive it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CapabilitiesModule;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;

internal class FeatureDiscovery
{
    private const string PLACEHOLDER_TOKEN = "placeholder";

    private readonly CapabilitiesReader2 _capabilitiesReader;
    private readonly CapabilitiesReader _subCapabilitiesVersionReader;
    private readonly ActiLumeModeReader _actiLumeModeReader;
    private CancellationToken _cancellationToken;

    internal event EventHandler<EventArgs> FeatureSetDetermined;

    internal CancellationToken StopToken
    {
        private get { return _cancellationToken; }

        // Setting the token also pushes it into the readers through SetCancellationToken.
        set
        {
            _cancellationToken = value;

            SetCancellationToken();
        }
    }

    internal List<VersionedSubCapability> VersionedSubCapabilities { get; private set; }
    internal List<FeatureResult> FeatureResults { get; private set; }

    internal void BeginCapabilityLoad()
    {
        CancellationToken cancellationToken = this.StopToken;

        if (cancellationToken.IsCancellationRequested)
        {
            ProcessFeaturesDetermined();

            return;
        }

        _capabilitiesReader.ael += OnCapabilitiesLoaded;
        _capabilitiesReader.kw();
    }

    private void OnCapabilitiesLoaded(object sender, EventArgs eventArgs)
    {
        _capabilitiesReader.ael -= OnCapabilitiesLoaded;

        CancellationToken cancellationToken = this.StopToken;

        if (cancellationToken.IsCancellationRequested)
        {
            ProcessFeaturesDetermined();

            return;
        }

        var featureResults = _capabilitiesReader.aek;
        var subCapabilities = CapabilityExpander.ExpandCapabilities(featureResults);

        _subCapabilitiesVersionReader.VersionsRead += OnSubCapabilitiesProcessed;
        _subCapabilitiesVersionReader.BeginRead(subCapabilities);
    }

    private void OnSubCapabilitiesProcessed(object sender, EventArgs eventArgs)
    {
        _subCapabilitiesVersionReader.VersionsRead -= OnSubCapabilitiesProcessed;

        CancellationToken cancellationToken = this.StopToken;

        if (cancellationToken.IsCancellationRequested)
        {
            ProcessFeaturesDetermined();

            return;
        }

        var versionedSubCapabilities = _subCapabilitiesVersionReader.VersionedSubCapabilities;

        // Each item is cloned, so this list holds the clones rather than the reader's own
        // instances; FeatureResults below is built from the reader's list.
        VersionedSubCapabilities = versionedSubCapabilities.Select(cap => (VersionedSubCapability) cap.Clone()).ToList();
        FeatureResults = CapabilityConverter.qg(versionedSubCapabilities);

        // The mode reader runs only if a wireless or wired mode feature appears with its suffixed
        // id; otherwise completion is raised right away.
        if (FeatureResults.Any(f => f.FeatureSettings.FeatureId == FeatureSet.ActiLumeWirelessMode.FeatureId + StringTable.aao(25557)) ||
            FeatureResults.Any(f => f.FeatureSettings.FeatureId == FeatureSet.ActiLumeWiredMode.FeatureId + StringTable.aao(25561)))
        {
            // This subscribes the two-argument overload, which unsubscribes itself and rewrites
            // the mode and scene entries before completing.
            _actiLumeModeReader.adz += ProcessFeaturesDetermined;
            _actiLumeModeReader.ja();
        }
        else
            ProcessFeaturesDetermined();
    }

    private void ProcessFeaturesDetermined(object sender, EventArgs eventArgs)
    {
        _actiLumeModeReader.adz -= ProcessFeaturesDetermined;

        CancellationToken cancellationToken = this.StopToken;

        if (cancellationToken.IsCancellationRequested)
        {
            ProcessFeaturesDetermined();

            return;
        }

        // The mode and scene rewrites run only after the mode reader has finished, because
        // ChangeActiLumeMode reads its mode list.
        ChangeActiLumeMode(FeatureSet.ActiLumeWirelessMode.FeatureId);
        ChangeActiLumeMode(FeatureSet.ActiLumeWiredMode.FeatureId);
        ChangeActiLumeScene(FeatureSet.ActiLumeWiredScene.FeatureId);
        ProcessFeaturesDetermined();
    }

    private void ChangeActiLumeMode(string featureId)
    {
        // SingleOrDefault throws if more than one result matches the suffixed id.
        FeatureResult featureResult = FeatureResults.SingleOrDefault(f => f.FeatureSettings.FeatureId == featureId + StringTable.aao(25581));

        if (featureResult == null)
            return;

        // The suffixed entry is replaced by one entry per mode under the bare feature id, keeping
        // its version and script; an empty mode list drops the feature entirely.
        FeatureResults.Remove(featureResult);

        foreach (int mode in _actiLumeModeReader.ady)
            FeatureResults.Add(new FeatureResult(new FeatureSettings(featureId, featureResult.FeatureSettings.FeatureVersion, mode),
                featureResult.FeatureScript));
    }

    private void ChangeActiLumeScene(string featureId)
    {
        FeatureResult featureResult = FeatureResults.SingleOrDefault(f => f.FeatureSettings.FeatureId == featureId + StringTable.aao(25585));

        if (featureResult == null)
            return;

        FeatureResults.Remove(featureResult);
        // Entries run from the first table value up to the second inclusive, stepping by the
        // first; if the start exceeds the limit, nothing is added and the feature is dropped.
        int num1 = ConstantTable.aar(5);

        while (num1 <= ConstantTable.aar(10))
        {
            FeatureResults.Add(new FeatureResult(
                new FeatureSettings(featureId, featureResult.FeatureSettings.FeatureVersion, num1), featureResult.FeatureScript));
            num1 += ConstantTable.aar(5);
        }
    }

    private void ProcessFeaturesDetermined()
    {
        // Copying the delegate to a local keeps an unsubscribe between the null check and the call
        // from causing a null invocation.
        EventHandler<EventArgs> featuresDetermined = this.FeatureSetDetermined;
        if (featuresDetermined == null)
            return;

        featuresDetermined(this, new EventArgs());
    }

    private void SetCancellationToken()
    {
        // Only these two readers get the token; the mode reader's run is checked only afterwards
        // in its handler.
        if (_capabilitiesReader != null)
            _capabilitiesReader.aej = this.StopToken;

        if (_subCapabilitiesVersionReader != null)
            _subCapabilitiesVersionReader.Cancellation = this.StopToken;
    }
}
