/*
 * Models one indoor dimming schedule as a composite parameter built from four integer
 * sub-parameters: R_StartDim, R_StopDim, R_TurnOff and DimLevel. The constructors create or clone
 * those four fields, register them in a keyed dictionary, and subscribe to each one's
 * ParameterChanged event so a child change is re-raised from the schedule. Validity, status text,
 * clipping, validation, equality and serialization all loop over that dictionary and combine the
 * children's results. Copy detaches the relay while it overwrites the children, then raises a
 * single Value change.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureFenraraIndoor
{
    /// <summary>
    /// FENRARA_indoor
    /// </summary>
    public class FENRARAIndoorSchedule : Parameter
    {
        /// <summary>
        /// Holds the four sub-parameters under the FENRARAIndoorParameters keys. Validity, status,
        /// events, equality and serialization all iterate this dictionary, so a field left out of
        /// it is ignored by all of them.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        /// <summary>
        /// The four fields are readonly and assigned only in constructors; Copy changes their
        /// contents rather than replacing them, so the dictionary entries and event subscriptions
        /// keep pointing at the same objects.
        /// </summary>
        private readonly Parameter<int> _rStartDim;
        public Parameter<int> RStartDim
        {
            get { return _rStartDim; }
        }

        private readonly Parameter<int> _rStopDim;
        public Parameter<int> RStopDim
        {
            get { return _rStopDim; }
        }

        private readonly Parameter<int> _rTurnOff;
        public Parameter<int> RTurnOff
        {
            get { return _rTurnOff; }
        }

        private readonly Parameter<int> _dimLevel;
        public Parameter<int> DimLevel
        {
            get { return _dimLevel; }
        }

        /// <summary>
        /// FENRARA_indoor
        /// </summary>
        public FENRARAIndoorSchedule()
            : base(Strings.LocalizedText22, "")
        {
            _rStartDim = new Parameter<int>(FENRARAIndoorParameters.RStartDim);
            _rStopDim = new Parameter<int>(FENRARAIndoorParameters.RStopDim);
            _rTurnOff = new Parameter<int>(FENRARAIndoorParameters.RTurnOff);
            _dimLevel = new Parameter<int>(FENRARAIndoorParameters.DimLevel);

            // Must run after the four fields are assigned, or the dictionary would hold nulls, and
            // before SetupParameterEvents, which only subscribes to what the dictionary already
            // holds.
            CreateParameters();
            SetupParameterEvents();
        }

        /// <summary>
        ///  Is this schedule valid
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Uses &= rather than an early return, so every child's IsValid getter is
                // evaluated; the result is true only when all of them are valid.
                var valid = true;
                foreach (var parameter in _parameters.Values)
                    valid &= parameter.IsValid;
                return valid;
            }
        }

        /// <summary>
        ///  Get the status message of this schedule
        /// </summary>
        public override string StatusMessage
        {
            get
            {
                // Each child message is followed by "; ", so messages a, b, c, d give "a; b; c; d;
                // " with a trailing separator, and an empty child message still leaves "; "
                // behind.
                return _parameters.Aggregate(string.Empty, (current, parameter) => current + parameter.Value.StatusMessage + "; ");
            }
        }

        /// <summary>
        /// String representation for debugging purposes
        /// </summary>
        public override string ToString()
        {
            var returnString = string.Empty;

            // Lines come in a fixed order, one per child as "Name> Value" ending in
            // Environment.NewLine, independent of the dictionary's order.
            returnString += $"{RStartDim.Name}> {RStartDim.Value}{Environment.NewLine}";
            returnString += $"{RStopDim.Name}> {RStopDim.Value}{Environment.NewLine}";
            returnString += $"{RTurnOff.Name}> {RTurnOff.Value}{Environment.NewLine}";
            returnString += $"{DimLevel.Name}> {DimLevel.Value}{Environment.NewLine}";

            return returnString;
        }

        internal Dictionary<string, Parameter> Parameters
        {
            get { return _parameters; }
        }

        public override bool Equals(Parameter other)
        {
            var otherSchedule = other as FENRARAIndoorSchedule;

            if (otherSchedule == null)
                return false;

            var returnVal = true;

            // Compares child by child under the same key; the indexer throws KeyNotFoundException
            // if the other schedule lacks a key, which cannot happen when both were built by
            // CreateParameters. Every comparison runs, since &= does not short-circuit.
            foreach (var parameter in _parameters)
                returnVal &= parameter.Value.Equals(otherSchedule.Parameters[parameter.Key]);

            return returnVal;
        }

        public override object Clone()
        {
            // Delegates to the copy constructor, so the result holds the objects returned by each
            // child's Clone rather than this schedule's own children.
            return new FENRARAIndoorSchedule(this);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public FENRARAIndoorSchedule(FENRARAIndoorSchedule schedule)
            : base(schedule.Name, "")
        {
            UnsetParameterEvents();

            _rStartDim = (Parameter<int>)schedule.RStartDim.Clone();
            _rStopDim = (Parameter<int>)schedule.RStopDim.Clone();
            _rTurnOff = (Parameter<int>)schedule.RTurnOff.Clone();
            _dimLevel = (Parameter<int>)schedule.DimLevel.Clone();

            _status = schedule.Status;
            // Takes the source's aggregated StatusMessage, not its _message field, so the clone
            // starts with the joined child messages including their "; " separators.
            _message = schedule.StatusMessage;

            // Same order as the main constructor: register the cloned children, then subscribe to
            // them.
            CreateParameters();
            SetupParameterEvents();
        }

        /// <summary>
        /// Copy the values of another schedule into this one
        /// </summary>
        public override void Copy(Parameter other)
        {
            // Throws InvalidCastException when other is not an FENRARAIndoorSchedule.
            var schedule = (FENRARAIndoorSchedule)other;

            // Detached first so the four child Copy calls below do not each relay a
            // ParameterChanged; one Value notification is raised at the end instead.
            UnsetParameterEvents();

            _rStartDim.Copy(schedule.RStartDim);
            _rStopDim.Copy(schedule.RStopDim);
            _rTurnOff.Copy(schedule.RTurnOff);
            _dimLevel.Copy(schedule.DimLevel);

            SetupParameterEvents();

            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        /// <summary>
        /// Clip this function to be within acceptable bounds
        /// </summary>
        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // Recomputes this schedule's status from the clipped children; GetCombinedStatus also
            // writes the combined message into _message through ref.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override void Validate()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // ItemValues receives one serialized entry per child, in dictionary enumeration order
            // rather than the fixed property order that ToString uses.
            var returnVal = new SerializedFeatureItemData(ReadableName, "", "", null);

            foreach (var val in _parameters.Values)
            {
                returnVal.ItemValues.Add(val.Serialize());
            }

            return returnVal;
        }

        private void SetupParameterEvents()
        {
            foreach (var parameter in _parameters.Values)
                parameter.ParameterChanged += PublishParameterChangedEvents;
        }

        private void UnsetParameterEvents()
        {
            foreach (var parameter in _parameters.Values)
                parameter.ParameterChanged -= PublishParameterChangedEvents;
        }

        private void PublishParameterChangedEvents(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Relays a child change through the schedule's own InvokeParameterChanged, passing on
            // only the child's PropertyThatChanged.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        private void CreateParameters()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so this must run once per
            // instance; these keys must match the ones Equals looks up on the other schedule.
            _parameters.Add(FENRARAIndoorParameters.DimLevel, _dimLevel);
            _parameters.Add(FENRARAIndoorParameters.RStartDim, _rStartDim);
            _parameters.Add(FENRARAIndoorParameters.RStopDim, _rStopDim);
            _parameters.Add(FENRARAIndoorParameters.RTurnOff, _rTurnOff);
        }
    }
}
