/*
 * Wraps one feature's tab page. The constructors store a feature id, a feature handler, a dock
 * style and the short and long names, and right away build a Page from those values with the
 * feature id as its UniqueId. Later, CreateFeatureView is called with a privileges adapter. It
 * matches the page's UniqueId against the FeatureSet ids, fetches the matching view model from the
 * handler, casts it to the concrete type the chosen view expects and places that view on the page.
 * Dispose releases the page and clears the handler reference, so a CreateFeatureView call after
 * Dispose throws at its first handler lookup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using FeaturesHandler.MasterFeatureHandler;
using MultiOne.Features.View;
using static LordeMex.ZentevikVerticalTabControl;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Forms
{
    [SuppressMessage("ReSharper", "StringLiteralTypo")]
    public class MultiOneFeatureInfo : IDisposable
    {
        /// <summary>
        /// Mode list handed only to the ActiLume wired mode view; it stays null unless the
        /// constructor that takes actilumeModes is used.
        /// </summary>
        private readonly List<string> _actilumeModes;
        /// <summary>
        /// Feature id used in two ways: to look up this page's own feature info in the handler and,
        /// once copied into the page's UniqueId, to choose which view CreateFeatureView builds.
        /// </summary>
        private readonly string _featureid;
        /// <summary>
        /// Copied into the page's ControlDockStyle when the page is built; the two-argument
        /// constructor sets it to Fill.
        /// </summary>
        private readonly DockStyle _dockStyle;
        private readonly string _shortName;
        private readonly string _longName;
        /// <summary>
        /// Page created by the constructor and nulled by Dispose; CreateFeatureView reads its
        /// UniqueId and writes its Control, so it must be non-null when that method runs.
        /// </summary>
        private Page _featurePage;

        /// <summary>
        /// Stores every value before calling CreateFeaturePage, because that method reads the id,
        /// dock style and names from these fields; calling it first would give a page with null
        /// names and id. A null handler is accepted here without a check.
        /// </summary>
        public MultiOneFeatureInfo(string featureId, IMasterFeatureHandler masterFeatureHandler, DockStyle dockStyle, string shortName, string longName)
        {
            _featureid = featureId;
            MasterFeatureHandler = masterFeatureHandler;
            _dockStyle = dockStyle;
            _shortName = shortName;
            _longName = longName;
            CreateFeaturePage();
        }

        /// <summary>
        /// Defaults the dock style to Fill and takes both names from the first entry of the
        /// handler's FeatureInfos. A null handler or an empty FeatureInfos sequence gives empty
        /// strings for both names instead of an exception. For example, a handler with entries [A,
        /// B] yields A's ShortName and LongName, and B is ignored. The handler is still stored as
        /// given, so a null one makes a later CreateFeatureView call fail.
        /// </summary>
        public MultiOneFeatureInfo(string featureId, IMasterFeatureHandler masterFeatureHandler) : this(featureId, masterFeatureHandler, DockStyle.Fill, !(masterFeatureHandler == null || !masterFeatureHandler.FeatureInfos.Any()) ? masterFeatureHandler.FeatureInfos.First().Feature.ShortName : String.Empty, !(masterFeatureHandler == null || !masterFeatureHandler.FeatureInfos.Any()) ? masterFeatureHandler.FeatureInfos.First().Feature.LongName : String.Empty)
        {
            
        }


        /// <summary>
        /// Chains to the five-argument constructor, so the page already exists when the mode list
        /// is stored; the field holds the caller's list reference, not a copy.
        /// </summary>
        public MultiOneFeatureInfo(string featureId, List<string> actilumeModes, IMasterFeatureHandler masterFeatureHandler, DockStyle dockStyle, string shortName, string longName) : this(featureId, masterFeatureHandler, dockStyle, shortName, longName)
        {
            _actilumeModes = actilumeModes;
        }

        /// <summary>
        /// The private setter lets Dispose clear the reference; every lookup in CreateFeatureView
        /// goes through this property.
        /// </summary>
        public IMasterFeatureHandler MasterFeatureHandler { get; private set; }



        /// <summary>
        /// Only the long name is exposed here; the short name is kept on the page as its ShortName.
        /// </summary>
        public string LongName => _longName;

        /// <summary>
        /// Wraps the same field that CreateFeaturePage and CreateFeatureView write directly, so
        /// both routes see one page.
        /// </summary>
        public Page FeaturePage { get => _featurePage; private set => _featurePage = value; }

        /// <summary>
        /// Clears the handler first, then disposes the page and nulls it. A second Dispose call
        /// finds FeaturePage null and skips the page, so it is not disposed twice.
        /// </summary>
        public void Dispose()
        {
            MasterFeatureHandler = null;
            if(FeaturePage != null)
            { 
                FeaturePage.Dispose();
                FeaturePage = null;
            }
        }

        /// <summary>
        /// Builds the Page from the stored fields with UniqueId set to the feature id, so every
        /// equality and Contains test in CreateFeatureView effectively compares against that id.
        /// </summary>
        internal void CreateFeaturePage()
        {
            _featurePage = new Page { ControlDockStyle = _dockStyle, LongName = _longName, ShortName = _shortName, UniqueId = _featureid };
        }

        /// <summary>
        /// Picks the view by walking the else-if chain from top to bottom; the first branch whose
        /// test passes wins and the rest are skipped. Most branches test UniqueId for exact
        /// equality and cast featureInfo.ViewModel. A few use Contains and instead fetch the view
        /// model registered under the base FeatureSet id. Every cast is explicit, so a view model
        /// of another type throws InvalidCastException rather than yielding null.
        /// </summary>
        internal void CreateFeatureView(IPrivilegesAdapter privileges)
        {
            // Looked up by this page's own id. The exact-match branches read its ViewModel, so a
            // null result there throws. The Contains branches never touch it and only need the
            // base id to be registered.
            var featureInfo = MasterFeatureHandler.GetFeatureInfo(_featureid);
            // Stays null when no branch matches, in which case the page's Control is left
            // untouched at the end.
            Control view = null;
            #region New Feature

            if (_featurePage.UniqueId == FeatureSet.InterfaceSelection.FeatureId)
            {
                // Like almost every view below, this one takes both its view model and the
                // privileges adapter.
                view = new InterfaceSelectionView((FeatureInterfaceSelection.InterfaceSelectionViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.ControlsInterfaceSelection.FeatureId)
            {
                view = new ControlsInterfaceSelectionView((FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.ComBox.FeatureId)
            {
                view = new ComBoxView((FeatureComBox.ComBoxViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.ComBoxReadOnly.FeatureId)
            {
                // This view and the PowerBox view below are the only two in the chain built
                // without the privileges adapter.
                view = new ComBoxReadOnlyView((FeatureComBox.ComBoxReadOnlyViewModel)featureInfo.ViewModel);
            }
            else if (_featurePage.UniqueId == FeatureSet.PowerBox.FeatureId)
            {
                view = new PowerBoxView((FeaturePowerBox.PowerBoxViewModel)featureInfo.ViewModel);
            }
            else if (_featurePage.UniqueId == FeatureSet.ActiLumeGeneral.FeatureId)
            {
                view = new ActiLumeGeneralView((FeatureActiLume.ViewModel.ActiLumeGeneralViewModel)featureInfo.ViewModel, privileges);
            }
            else if ( _featurePage.UniqueId.Contains(FeatureSet.ActiLumeMode.FeatureId))
            {
                // Uses Contains rather than equality, so any page id that includes the ActiLume
                // mode id lands here, for example the base id with extra text around it. Each such
                // page gets the view model the handler returns for the base ActiLumeMode id, not
                // one looked up by the page's own id.
                view = new ActiLumeModeView((FeatureActiLume.ViewModel.ActiLumeModeViewModel)MasterFeatureHandler.GetFeatureInfo(FeatureSet.ActiLumeMode.FeatureId).ViewModel, privileges);
            }
            else if (_featurePage.UniqueId.Contains(FeatureSet.ActiLumeScene.FeatureId))
            {
                // Same pattern for scenes. Because this test comes after the mode test, a page id
                // containing both the mode id and the scene id is handled as a mode page;
                // reordering these branches changes that outcome.
                view = new ActiLumeSceneView((FeatureActiLume.ViewModel.ActiLumeSceneViewModel)MasterFeatureHandler.GetFeatureInfo(FeatureSet.ActiLumeScene.FeatureId).ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.ActiLumeGarraNixeneral.FeatureId)
            {
                // Exact match placed after the two Contains tests, so an id that also contained
                // the mode or scene id would never reach this branch.
                view = new ActiLumeGarraNixeneralView((FeatureActiLume.ViewModel.ActiLumeGarraNixeneralViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId.Contains(FeatureSet.ActiLumeWirelessMode.FeatureId))
            {
                // Wireless mode pages also match by Contains and are all given the view model
                // registered under the base wireless mode id.
                view = new ActiLumeWirelessModeView((FeatureActiLume.ViewModel.ActiLumeWirelessModeViewModel)MasterFeatureHandler.GetFeatureInfo(FeatureSet.ActiLumeWirelessMode.FeatureId).ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.ActiLumeWiredGeneral.FeatureId)
            {
                view = new ActiLumeWiredGeneralView((FeatureActiLume.ViewModel.ActiLumeWiredGeneralViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId.Contains(FeatureSet.ActiLumeWiredMode.FeatureId))
            {
                // The only view that receives the mode list; the list is null unless this object
                // came from the six-argument constructor.
                view = new ActiLumeWiredModeView((FeatureActiLume.ViewModel.ActiLumeWiredModeViewModel)MasterFeatureHandler.GetFeatureInfo(FeatureSet.ActiLumeWiredMode.FeatureId).ViewModel, _actilumeModes, privileges);
            }
            else if (_featurePage.UniqueId.Contains(FeatureSet.ActiLumeWiredScene.FeatureId))
            {
                // Wired scene pages follow the same Contains rule and use the view model of the
                // base wired scene id.
                view = new ActiLumeWiredSceneView((FeatureActiLume.ViewModel.ActiLumeWiredSceneViewModel)MasterFeatureHandler.GetFeatureInfo(FeatureSet.ActiLumeWiredScene.FeatureId).ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.TouchAndDim.FeatureId)
            {
                view = new TouchAndDimView((FeatureTouchAndDim.TouchAndDimViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DaliPowerSupply.FeatureId)
            {
                view = new DaliPowerSupplyView((FeatureDaliPowerSupply.DaliPowerSupplyViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.OccupancyDaylight.FeatureId)
            {
                view = new OccupancyDaylightView((FeatureOccupancyDaylight.OccupancyDaylightViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.FieldTaskTuning.FeatureId)
            {
                view = new FieldTaskTuningView((FeatureFieldTaskTuning.FieldTaskTuningViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Dynadim.FeatureId)
            {
                // DynadimLed further down builds this same view from the same view model type;
                // only the feature id differs.
                view = new DynaDimmerFullView((FeatureDynadimmer.DynadimmerViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DynadimmerDualChannel.FeatureId)
            {
                view = new DynaDimmerDualChannelFullView((FeatureDynadimmerDualChannel.DynadimmerDualChannelViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CloHid.FeatureId)
            {
                view = new CLOHIDView((FeatureClo.CloHidViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.LineSwitch.FeatureId)
            {
                view = new LineSwitchView((FeatureLineSwitch.LineSwitchViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.LampSelection.FeatureId)
            {
                view = new LampSelectionView((FeatureLampSelection.LampSelectionViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.AmpDim.FeatureId)
            {
                // AmpDimLed further down maps to this same view and view model type.
                view = new AmpDimView((FeatureAmpDim.AmpDimViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Briretec.FeatureId)
            {
                // The BriretecMin feature is optional here. When the handler has no entry for it, null
                // is passed to the view, which then gets only the BRIRETEC view model.
                var temp = MasterFeatureHandler.GetFeatureInfo(FeatureSet.BriretecMin.FeatureId);
                // The lookup result is checked only for null. A non-null entry whose ViewModel is
                // of another type throws on this cast.
                var viewModel = (temp != null) ? (FeatureBriretecMin.BriretecMinViewModel)temp.ViewModel : null;
                view = new BRIRETECView((FeatureBriretec.BriretecViewModel)featureInfo.ViewModel, privileges, viewModel);
            }
            else if (_featurePage.UniqueId == FeatureSet.Calveto.FeatureId)
            {
                view = new CALVETOView((AlveRia.CALVETOViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Lanralin.FeatureId)
            {
                view = new LanralinView((FeatureLanralin.LanralinViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.LanralinMultiChannel.FeatureId)
            {
                view = new LanralinMultiChannelView((FeatureLanralinMultiChannel.LanralinMultiChannelViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.LanralinDualChannel.FeatureId)
            {
                view = new LanralinDualChannelView((FeatureLanralinDualChannel.LanralinDualChannelViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.AuxPowerSupply.FeatureId)
            {
                // All of the following exact-match branches use the same view model from
                // featureInfo, cast to the type their view takes.
                view = new AuxPowerSupplyView((FeatureAuxPowerSupply.AuxPowerSupplyViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.FenraraIndoor.FeatureId)
            {
                view = new FENRARAIndoorView((FeatureFenraraIndoor.FENRARAIndoorViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Clo.FeatureId)
            {
                view = new CLOView((FeatureClo.CLOViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CloLite.FeatureId)
            {
                view = new CloLiteView((FeatureClo.CloLiteViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CloMultiChannel.FeatureId)
            {
                view = new CloMultiChannelView((FeatureCloMultiChannel.CloMultiChannelViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CloDualChannel.FeatureId)
            {
                view = new CloDualChannelView((FeatureCloDualChannel.CloDualChannelViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.ActiveCooling.FeatureId)
            {
                view = new ActiveCoolingView((FeatureActiveCooling.ActiveCoolingViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.MinDimLevel.FeatureId)
            {
                view = new MinDimLevelView((FeatureMinDimLevel.MinDimLevelViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CctMultiChannel.FeatureId)
            {
                view = new CctMultiChannelView((FeatureCctMultiChannel.CctMultiChannelViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Zenmetix.FeatureId)
            {
                view = new ZenmetixView((FeatureZenmetix.ZenmetixViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CodedLight.FeatureId)
            {
                view = new CodedLightView((FeatureCodedLight.CodedLightViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CodedLightInjector.FeatureId)
            {
                view = new CodedLightInjectorView((FeatureCodedLightInjector.CodedLightInjectorViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CodedLightPwm.FeatureId)
            {
                view = new CodedLightPwmView((FeatureCodedLightPwm.CodedLightPwmViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CodedLightRandomize.FeatureId)
            {
                view = new CodedLightRandomizeView((FeatureCodedLightRandomize.CodedLightRandomizeViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Fcc.FeatureId)
            {
                view = new FccView((FeatureFcc.FccViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.StartUpFadeTime.FeatureId)
            {
                view = new AdjustableStartupTimeView((FeatureStartFadeUpTime.AdjustableStartupTimeViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.FenraraOutdoor.FeatureId)
            {
                // The outdoor and lite view models sit under the indoor feature namespace but are
                // distinct types, so the handler must supply the matching one for each id.
                view = new FENRARAOutdoorView((FeatureFenraraIndoor.Outdoor.FENRARAOutdoorViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.FenraraLite.FeatureId)
            {
                view = new FENRARALiteView((FeatureFenraraIndoor.Lite.FENRARALiteViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Eol.FeatureId)
            {
                view = new EOLView((FeatureEol.EOLViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DynadimLed.FeatureId)
            {
                // Same view and view model type as the Dynadim branch above; only the feature id
                // that selects it differs.
                view = new DynaDimmerFullView((FeatureDynadimmer.DynadimmerViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.LumiStep.FeatureId)
            {
                view = new LumiStepView((FeatureLumiStep.LumiStepViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.AmpDimLed.FeatureId)
            {
                // Same view and view model type as the AmpDim branch above.
                view = new AmpDimView((FeatureAmpDim.AmpDimViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.WorkingHours.FeatureId)
            {
                view = new WorkingHoursView((FeatureWorkingHours.WorkingHoursViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId)
            {
                // The version is read from the view model, unlike the TunableWhite branch, which
                // reads it from FeatureSettings.
                var featureVersion = featureInfo.ViewModel.FeatureVersion;
                // Version 6 or higher gets the fast-fade view and lower versions get the plain
                // one. For example, version 5 gives MinDimLevel1To10VView, while 6 or 7 give
                // MinDimLevel1To10VFastFadeView. The (Control) cast gives the conditional's two
                // arms a common type; both arms cast to the same view model type.
                view = featureVersion >= 6
                    ? (Control)new MinDimLevel1To10VFastFadeView((FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModel)featureInfo.ViewModel, privileges)
                    : new MinDimLevel1To10VView((FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DriverAddressing.FeatureId)
            {
                view = new DriverAddressingView((FeatureDriverAddressing.DriverAddressingViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DeviceInfo.FeatureId)
            {
                view = new DeviceInfoView((FeatureDeviceInfo.DeviceInfoViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.EcoFactoryLink.FeatureId)
            {
                view = new FactoryLinkView((FeatureEcoFactoryLink.FactoryLinkViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CorridorMode.FeatureId)
            {
                view = new CorridorView((FeatureCorridor.CorridorViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.BurnIn.FeatureId)
            {
                view = new BurnInView((FeatureBurnIn.BurnInViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.QuickLampStart.FeatureId)
            {
                view = new QuickLampStartView((FeatureQuickLampStart.QuickLampStartViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Emergency.FeatureId)
            {
                view = new EmergencyView((FeatureEmergency.EmergencyViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.GenericLampSelection.FeatureId)
            {
                // Generic lamp selection reuses the lamp selection view and its view model type.
                view = new LampSelectionView((FeatureLampSelection.LampSelectionViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Owp.FeatureId)
            {
                view = new OwpView((FeatureOwp.OwpViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.OemTraceability.FeatureId)
            {
                view = new OemTraceabilityView((FeatureOemTraceability.OemTraceabilityViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Dali102.FeatureId)
            {
                view = new Dali102View((FeatureDali102.Dali102ViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Dali207.FeatureId)
            {
                view = new Dali207View((FeatureDali207.Dali207ViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Dali207DC.FeatureId)
            {
                view = new Dali207DCView((FeatureDali207DC.Dali207DCViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Dali207MC.FeatureId)
            {
                view = new Dali207MCView((FeatureDali207MC.Dali207MCViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Dali102DC.FeatureId)
            {
                view = new Dali102DCView((FeatureDali102DC.Dali102DCViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Dali102MC.FeatureId)
            {
                // Version 3 and every other value build the same Dali102MCView from the same view
                // model, so the version read here does not change the result.
                var version = featureInfo.ViewModel.FeatureVersion;
                switch (version)
                {
                    case 3:
                        view = new Dali102MCView((FeatureDali102MC.Dali102MCViewModel)featureInfo.ViewModel, privileges);
                        break;
                    default:
                        view = new Dali102MCView((FeatureDali102MC.Dali102MCViewModel)featureInfo.ViewModel, privileges);
                        break;
                }
            }
            else if (_featurePage.UniqueId == FeatureSet.Dali202.FeatureId)
            {
                view = new Dali202View((FeatureDali202.Dali202ViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Dali209.FeatureId)
            {
                view = new Dali209View((FeatureDali209.Dali209ViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.NtcOnLedSet.FeatureId)
            {
                view = new NtcOnLedSetView((FeatureFenraraIndoor.NtcOnLedSet.NtcOnLedSetViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.FttOsdh.FeatureId)
            {
                // Looks up the same id that featureInfo was fetched with, since this branch only
                // runs when the page id equals the FttOsdh id. The result must be the composite
                // view model type.
                var viewModel = (FeaturesHandler.ViewModel.FttOsDhViewModel)MasterFeatureHandler.GetFeatureInfo(FeatureSet.FttOsdh.FeatureId).ViewModel;
                // The composite must hold the occupancy daylight model at index 0 and the field
                // task tuning model at index 1; swapping them makes these casts throw.
                var occupancyDaylightViewModel = (FeatureOccupancyDaylight.OccupancyDaylightViewModel)viewModel.ViewModels[0];
                var fieldTaskTuningViewModel = (FeatureFieldTaskTuning.FieldTaskTuningViewModel)viewModel.ViewModels[1];

                // The combined view receives the two inner models separately, never the composite
                // itself.
                view = new FttOsDhView(occupancyDaylightViewModel, fieldTaskTuningViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Lcu2070.FeatureId)
            {
                view = new Lcu2070View((FeatureLcu2070.Lcu2070ViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CodedMains.FeatureId)
            {
                view = new CodedMainsView((FeatureCodedMains.CodedMainsViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DriverTemperatureProtection.FeatureId)
            {
                // From here on, each branch again maps one exact id to one view built from
                // featureInfo's view model.
                view = new DriverTemperatureProtectionView((FeatureDriverTemperatureProtection.DriverTemperatureProtectionViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DtlLock.FeatureId)
            {
                view = new DtlLockView((FeatureDtlLock.DtlLockViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DtlUnlock.FeatureId)
            {
                view = new DtlUnlockView((FeatureDtlUnlock.DtlUnlockViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Lcu2071.FeatureId)
            {
                view = new Lcu2071View((FeatureLcu2071.Lcu2071ViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DloDls.FeatureId)
            {
                view = new DloDlsView((FeatureDloDls.DloDlsViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.OsGlb.FeatureId)
            {
                view = new OsGlbView((FeatureOsGlb.OsGlbViewModel)featureInfo.ViewModel, privileges);
            }
            else if(_featurePage.UniqueId == FeatureSet.StepDimming.FeatureId)
            {
                view = new StepDimmingView((FeatureStepDimming.StepDimmingViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.SrBridgeLoadSpecification.FeatureId)
            {
                view = new SrBridgeLoadSpecificationView((FeatureSrBridgeLoadSpecification.SrBridgeLoadSpecificationViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.SrBridgeZtvOutput.FeatureId)
            {
                view = new SrBridgeZtvOutputView((FeatureSrBridgeZtvOutput.SrBridgeZtvOutputViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.CodedMainsReceiver.FeatureId)
            {
                view = new CodedMainsReceiverView((FeatureCodedMainsReceiver.CodedMainsReceiverViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId)
            {
                view = new SrBridgeRelaySwitchedOutputView((FeatureSrBridgeRelaySwitchedOutput.SrBridgeRelaySwitchedOutputViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DwellTime.FeatureId)
            {
                view = new DwellTimeView((FeatureDwellTime.DwellTimeViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.MotorControl.FeatureId)
            {
                view = new MotorControlView((FeatureMotorControl.MotorControlViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.ResetModulesValuesCommand.FeatureId)
            {
                view = new ResetModulesValuesCommandView((FeatureResetModulesValuesCommand.ResetModulesValuesCommandViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.SrPowerSupply.FeatureId)
            {
                view = new SrPowerSupplyView((FeatureSrPowerSupply.SrPowerSupplyViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.SelfContainedEmergency.FeatureId)
            {
                view = new SelfContainedEmergencyView((FeatureSelfContainedEmergency.SelfContainedEmergencyViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Lpt.FeatureId)
            {
                view = new LptView((FeatureLpt.LptViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.TunableWhite.FeatureId)
            {
                // The version is taken from FeatureSettings, not from the view model. Exactly 1
                // selects the view built on TunableWhiteViewModel. Any other value, such as 0 or
                // 2, expects TunableWhiteWithoutDALI209ViewModel, so the handler's view model type
                // must follow the same version rule or the cast throws.
                if (featureInfo.FeatureSettings.FeatureVersion == 1)
                    view = new TunableWhiteView((FeatureTunableWhite.TunableWhiteViewModel)featureInfo.ViewModel, privileges);
                else
                    view = new TunableWhiteViewWithoutDALI209((FeatureTunableWhite.TunableWhiteWithoutDALI209ViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.FccRed.FeatureId)
            {
                view = new FccRedView((FeatureFccRed.FccRedViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.TxPower.FeatureId)
            {
                view = new TxPowerView((FeatureTxPower.TxPowerViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId)
            {
                // The view model type comes from the DiiA diagnostics namespace under
                // FeatureDiagnostics, so the handler must register that exact type for this id.
                view = new DiiADiagnosticsLuminaireMaintenanceView((FeatureDiagnostics.DiiA.DiiADiagnosticsLuminaireMaintenanceViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.MultiConfigMode.FeatureId)
            {
                view = new MultiConfigView((FeatureMultiConfigMode.MultiConfigModeViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.UART.FeatureId)
            {
                view = new UARTView((FeatureUARTControlInterface.UARTViewModel)featureInfo.ViewModel, privileges);
            }
            else if (_featurePage.UniqueId == FeatureSet.Dipswitch.FeatureId)
            {
                // Last branch in the chain. An id added after it is reached only if none of the
                // earlier Contains tests also matches that id.
                view = new DipswitchSettingsView((FeatureDipswitch.DipswitchViewModel)featureInfo.ViewModel, privileges);
            }



            #endregion

            // Assigns only when a branch matched; an unmatched id leaves the page's Control as it
            // was.
            if (view != null)
                _featurePage.Control = view;
        }
    }
}
