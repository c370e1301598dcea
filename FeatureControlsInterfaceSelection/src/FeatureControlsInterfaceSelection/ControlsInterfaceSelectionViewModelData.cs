using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureControlsInterfaceSelection
{
    /// <summary>
    /// The view model data of the ControlsInterfaceSelection feature.
    /// </summary>
    /// <remarks> 
    /// Possible names: 
    /// [FeatureId][ControlsInterfaceSelection]ViewModelData
    /// 
    /// Template: 
    /// [Feature][FeatureName]ViewModelData
    /// </remarks>
    public partial class ControlsInterfaceSelectionViewModelData : FeatureViewModel
    {
        #region Constructors
        /// <summary>
        /// Constructor that will be used to instantiate new view model data.
        /// </summary>
        /// <param name="featureId">The feature Id for this feature</param>
        /// <param name="readableName">The readable name for this feature</param>
        /// <param name="featureVersion">The feature version to use for this feature</param>
        /// <param name="featureIdExtension">The feature id extension to use for this feature</param>
        public ControlsInterfaceSelectionViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // All the necessary view model data initialization is done here
            InitializeParameterDictionary();

            // Set the min max ranges and start with no selection
            this.SelectedInterface.Min = 0;
            // Max is narrowed to the number of available interfaces minus one whenever
            // AvailableInterfaces is assigned; -1 marks "no selection" and lies below Min.
            this.SelectedInterface.Max = 10;
            this.SelectedInterface.Value = -1;
        }

        /// <summary>
        /// This creates a copy of the ControlsInterfaceSelectionViewModelData using the private clone method
        /// </summary>
        /// <param name="model">The object to copy</param>
        private ControlsInterfaceSelectionViewModelData(ControlsInterfaceSelectionViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Set before InitializeParameterDictionary and base.Copy, so it is not part of the
            // parameter data copied by the base.
            this.HasOverrideFunctionality = model.HasOverrideFunctionality;
            InitializeParameterDictionary();
            // The dictionary is rebuilt first so the copy fills fresh parameters instead of
            // sharing the source's instances.
            base.Copy(model);
        }

        #endregion  // Constructors

        #region Public Properties

        public bool HasOverrideFunctionality { get; set; } = false;

        /// <summary>
        /// A convenient way to view and set the selected interface.
        /// </summary>
        public Parameter<int> SelectedInterface
        {
            get
            {
                return ((Parameter<int>)Parameters[ControlsInterfaceSelectionParameters.SelectedInterface]);
            }
            set
            {
                Parameters[ControlsInterfaceSelectionParameters.SelectedInterface] = value;
            }
        }

        /// <summary>
        /// Returns the string value of the SelectedInterface parameter
        /// </summary>
        public string SelectedInterfaceText
        {
            get
            {
                if (SelectedInterface != null)
                {
                    // The value is an index into AvailableInterfaces; -1 or anything past the end
                    // gives an empty string. Falls back to the raw feature id when no long name is
                    // known.
                    return (SelectedInterface.Value >= 0 && AvailableInterfaces.Parameters.Count > SelectedInterface.Value)
                        ? Utility.FeatureSet.GetLongNameByFeatureId(AvailableInterfaces.Parameters[SelectedInterface.Value].Name) ?? AvailableInterfaces.Parameters[SelectedInterface.Value].Name
                        : string.Empty;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// A convenient way to view and set the available interfaces container
        /// </summary>
        public ContainerParameter<Parameter<string>> AvailableInterfaces
        {
            get
            {
                return ((ContainerParameter<Parameter<string>>)Parameters[ControlsInterfaceSelectionParameters.AvailableInterfaces]);
            }
            // Keeps the selection range in step with the list, e.g. three interfaces give Max 2.
            // An empty container gives Max -1.
            set
            {
                // Assigns the available interfaces
                Parameters[ControlsInterfaceSelectionParameters.AvailableInterfaces] = value;
                
                // Also need to set the max of the SelectedInterface.
                ((Parameter<int>)Parameters[ControlsInterfaceSelectionParameters.SelectedInterface]).Max = value.Parameters.Count - 1;
            }
        }

        public ContainerParameter<Parameter<string>> OverrideInterfaces
        {
            get
            {
                return (ContainerParameter<Parameter<string>>)Parameters[ControlsInterfaceSelectionParameters.OverrideInterfaces];
            }
            set
            {
                // Assigns the override interfaces
                Parameters[ControlsInterfaceSelectionParameters.OverrideInterfaces] = value;
            }
        }

        public ContainerParameter<Parameter<bool>> OverrideInterfacesEnabled
        {
            get
            {
                return (ContainerParameter<Parameter<bool>>)Parameters[ControlsInterfaceSelectionParameters.OverrideInterfacesEnabled];
            }
            set
            {
                // Assigns the override interfaces enabled flags
                Parameters[ControlsInterfaceSelectionParameters.OverrideInterfacesEnabled] = value;
            }
        }

        public Dictionary<string, bool> OverrideInterfacesWithValues
        {
            get
            {
                Dictionary<string, bool> overrideInterfacesAndTheirValues = new Dictionary<string, bool>();

                // The two containers are paired by position, so a count mismatch yields an empty
                // dictionary rather than misaligned pairs. A duplicate interface value makes Add
                // throw.
                if (OverrideInterfaces.Parameters.Count == OverrideInterfacesEnabled.Parameters.Count)
                {
                    for (int i = 0; i < OverrideInterfaces.Parameters.Count; i++)
                    {
                        overrideInterfacesAndTheirValues.Add(OverrideInterfaces.Parameters[i].Value, OverrideInterfacesEnabled.Parameters[i].Value);
                    }
                }

                return overrideInterfacesAndTheirValues;
            }
        }

        public Dictionary<string, bool> OverrideInterfacesFeaturesWithValues
        {
            get
            {
                Dictionary<string, bool> overrideInterfacesAndTheirValues = new Dictionary<string, bool>();

                if (OverrideInterfaces.Parameters.Count == OverrideInterfacesEnabled.Parameters.Count)
                {
                    for (int i = 0; i < OverrideInterfaces.Parameters.Count; i++)
                    {
                        // Keyed by parameter name here, while OverrideInterfacesWithValues keys by
                        // parameter value.
                        overrideInterfacesAndTheirValues.Add(OverrideInterfaces.Parameters[i].Name, OverrideInterfacesEnabled.Parameters[i].Value);
                    }
                }

                return overrideInterfacesAndTheirValues;
            }
        }

        #endregion  // Public Properties

        #region Public Methods
        /// <summary>
        /// Given a list of interfaces, this will set the parameters based on what
        /// interfaces are active.
        /// </summary>
        /// <param name="interfaces">A list of the various interfaces from device</param>
        /// <returns>True is the set was completed successfully, false if not.</returns>
        public bool SetSelectedInterfaces(List<string> interfaces)
        {
            // An empty list leaves the current selection untouched and still counts as success.
            if (!interfaces.Any()) 
            {
                return true;
            }

            if (interfaces.Count > 1)
            {
                // A combined set is accepted only if it contains Dynadim, DynadimmerDualChannel or
                // CodedMains; the first of these found, in that order, becomes the selected
                // interface and the rest are treated as overrides.
                if (!interfaces.Contains(Utility.FeatureSet.Dynadim.FeatureId) &&
                    !interfaces.Contains(Utility.FeatureSet.DynadimmerDualChannel.FeatureId) &&
                    !interfaces.Contains(Utility.FeatureSet.CodedMains.FeatureId))
                {
                    // None of the interfaces can be combined with others
                    SelectedInterface.Value = -1;
                    return false;
                }

                // Need special way to set multiple interfaces

                string featId;
                if (interfaces.Contains(Utility.FeatureSet.Dynadim.FeatureId))
                {
                    featId = Utility.FeatureSet.Dynadim.FeatureId;
                }
                else if (interfaces.Contains(Utility.FeatureSet.DynadimmerDualChannel.FeatureId))
                {
                    featId = Utility.FeatureSet.DynadimmerDualChannel.FeatureId;
                }
                else
                {
                    featId = Utility.FeatureSet.CodedMains.FeatureId;
                }

                // Set SelectedInterface to the index of the first Dimming interface
                int selectedInterfaceIndex = AvailableInterfaces.Parameters.IndexOf(AvailableInterfaces.Parameters.First(s => (s.Name == featId)));

                // Set the selected interface index
                SetSelectedInterface(selectedInterfaceIndex, interfaces.Where(i => i != featId).ToList());

                // Checked after SetSelectedInterface has run, so on failure the override
                // containers it filled are cleared again and the selection is reset to -1. The
                // chosen dimming interface itself needs no override entry.
                if (interfaces.Any(inter => OverrideInterfaces.Parameters.FindIndex(p => p.Name == inter) == -1 && inter != featId))
                {
                    // An interface has no matching override interface, so reset the selection
                    SelectedInterface.Value = -1;
                    OverrideInterfacesEnabled.Parameters.Clear();
                    OverrideInterfaces.Parameters.Clear();
                    return false;
                }
            }
            else
            {
                Parameter<string> item = AvailableInterfaces.Parameters.FirstOrDefault(p => p.Name == Utility.FeatureSet.LineSwitch.FeatureId);

                // First interface is the one to set the selected interface to
                int selectedInterfaceIndex;
                // A lone "MainControl" is looked up by name only when a LineSwitch interface is
                // available; otherwise it maps to CodedMains. First throws if the name is not
                // among the available interfaces.
                if (interfaces.First() != "MainControl" || item != null)
                {
                    // The selected value is an index into AvailableInterfaces, so reordering that
                    // container changes the meaning of a stored selection.
                    selectedInterfaceIndex = AvailableInterfaces.Parameters.IndexOf(AvailableInterfaces.Parameters.First(s => s.Name == interfaces.First()));
                }
                else
                {
                    // Set to MAIN POWER Directly as only one interface is set
                    selectedInterfaceIndex = AvailableInterfaces.Parameters.IndexOf(AvailableInterfaces.Parameters.First(p => p.Name == Utility.FeatureSet.CodedMains.FeatureId));
                }

                // Set the selected interface
                SetSelectedInterface(selectedInterfaceIndex, null);
            }

            return true;
        }

        /// <summary>
        /// This overrides the ICloneable interface for deeply cloning
        /// </summary>
        /// <returns>The deeply cloned object</returns>
        public override object Clone()
        {
            return new ControlsInterfaceSelectionViewModelData(this);
        }

        /// <summary>
        /// This function is used to compare a view model object with another object
        /// </summary>
        /// <param name="other">The object to compare the current object to</param>
        /// <returns>True if the objects are equal, false if not</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            ControlsInterfaceSelectionViewModelData otherControlsInterfaceSelectionViewModelData = other as ControlsInterfaceSelectionViewModelData;
            if (otherControlsInterfaceSelectionViewModelData == null)
            {
                return false;
            }
            else
            {
                bool equal = (HasEnabled == otherControlsInterfaceSelectionViewModelData.HasEnabled);
                equal = equal && (FeatureVersion == otherControlsInterfaceSelectionViewModelData.FeatureVersion);

                // With more than two available interfaces the selected names must match; with two
                // or fewer, equality only requires that this instance has a valid selection,
                // whatever the other side selected. Enable state is not compared beyond
                // HasEnabled.
                equal = equal && (this.AvailableInterfaces.Parameters.Count > 2
                                ? SelectedInterfaceText == otherControlsInterfaceSelectionViewModelData.SelectedInterfaceText
                                : SelectedInterfaceText != string.Empty);

                return equal;
            }
        }

        /// <summary>
        /// This copies the contents of the parameter data from the given ViewModel
        /// to this instance of data.
        /// </summary>
        /// <param name="model">The view model data to copy</param>
        public override void Copy(FeatureViewModel model)
        {
            ControlsInterfaceSelectionViewModelData otherModel = model as ControlsInterfaceSelectionViewModelData;
            if (otherModel == null)
            {
                // Only the same view model type can be copied; any other type is rejected rather
                // than partly copied.
                throw new ArgumentException(Utility.FeatureSet.GetLongNameByFeatureId(FeatureId) + " unable to copy due to argument is a " + model.GetType().ToString());
            }

            base.Copy(otherModel);

            // Listeners are notified after every copy so views pick up the new parameters.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// This initializes the parameter dictionary for this view model.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            ContainerParameter<Parameter<string>> availableInterfaces = new ContainerParameter<Parameter<string>>(ControlsInterfaceSelectionParameters.AvailableInterfaces, Strings.ControlsInterfaceSelectionFeature_AvailableInterfaces_Readable);
            // Replaces the whole dictionary, so any parameters held before are dropped; both
            // constructors rely on this to start from empty containers.
            Parameters = new Dictionary<string, Parameter>
            {
                { ControlsInterfaceSelectionParameters.AvailableInterfaces, availableInterfaces },
                { ControlsInterfaceSelectionParameters.SelectedInterface, new Parameter<int>(ControlsInterfaceSelectionParameters.SelectedInterface, Strings.ControlsInterfaceSelectionFeature_SelectedInterface_Readable, true, 24, false) },
                { ControlsInterfaceSelectionParameters.OverrideInterfaces, new ContainerParameter<Parameter<string>>(ControlsInterfaceSelectionParameters.OverrideInterfaces, Strings.ControlsInterfaceSelectionFeature_OverrideInterfaces_Readable) },
                { ControlsInterfaceSelectionParameters.OverrideInterfacesEnabled, new ContainerParameter<Parameter<bool>>(ControlsInterfaceSelectionParameters.OverrideInterfacesEnabled, Strings.ControlsInterfaceSelectionFeature_OverrideInterfacesEnabled_Readable) }
            };
        }

        #endregion  // Public Methods
    }
}
