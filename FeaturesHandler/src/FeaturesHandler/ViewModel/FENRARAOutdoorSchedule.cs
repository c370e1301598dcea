/*
 * Groups three integer parameters, a start value, a stop value and a dim level, into one composite
 * Parameter that acts as a single item. Each child is also registered in a keyed dictionary, and
 * validity, equality, clipping, validation and serialization all loop over that dictionary. The
 * schedule subscribes to each child's change event and re-raises it as its own, detaching while it
 * overwrites several values at once. Construction must fill the dictionary before wiring events,
 * since wiring only reaches children already in it.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel
{
  public class FENRARAOutdoorSchedule : Parameter
  {
    /// <summary>
    /// Keyed by the FENRARAOutdoorParameters names. IsValid, Equals, Clip, Validate, Serialize and the
    /// event wiring all loop over this.
    /// </summary>
    private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

    private readonly Parameter<int> _tempStartDim = new Parameter<int>(FENRARAOutdoorParameters.TempStartDim,
                                                                       StringsViewModel.FENRARAOutdoorTempStartDim) { Unit = FeatureGenericStrings.ViewModel_Ohm };

    private readonly Parameter<int> _tempStopDim = new Parameter<int>(FENRARAOutdoorParameters.TempStopDim,
                                                                      StringsViewModel.FENRARAOutdoorTempStopDim) { Unit = FeatureGenericStrings.ViewModel_Ohm };

    private readonly Parameter<int> _dimLevel = new Parameter<int>(FENRARAOutdoorParameters.DimLevel,
                                                                   StringsViewModel.FENRARAOutdoorDimLevel) { Unit = StringsViewModel.FENRARADimLevelUnit };

    public FENRARAOutdoorSchedule() : base(StringsViewModel.FENRARAOutdoorSchedule, "")
    {
      InitializeParameterCollection();
      InitializeParameterEvents();
    }

    /// <summary>
    /// Field initializers have already created fresh children. The readonly fields are replaced
    /// here with clones of the source's children, and only then is the dictionary built, so it
    /// holds and listens to the clones rather than the discarded fresh ones or the source's.
    /// </summary>
    public FENRARAOutdoorSchedule(FENRARAOutdoorSchedule schedule) : base(schedule.Name, "")
    {
      DeinitializeParameterEvents();

      _tempStartDim = (Parameter<int>)schedule.TempStartDim.Clone();
      _tempStopDim = (Parameter<int>)schedule.TempStopDim.Clone();
      _dimLevel = (Parameter<int>)schedule.DimLevel.Clone();

      InitializeParameterCollection();
      InitializeParameterEvents();
    }

    public Parameter<int> TempStartDim
    {
      get { return _tempStartDim; }
    }

    public Parameter<int> TempStopDim
    {
      get { return _tempStopDim; }
    }

    public Parameter<int> DimLevel
    {
      get { return _dimLevel; }
    }

    public override bool IsValid
    {
      get
      {
        // Uses &= rather than returning early, so every child's IsValid is read; an empty
        // dictionary would give true.
        var result = true;
        foreach (Parameter parameter in _parameters.Values)
        {
          result &= parameter.IsValid;
        }
        return result;
      }
    }

    internal Dictionary<string, Parameter> Parameters
    {
      get { return _parameters; }
    }

    public override bool Equals(Parameter other)
    {
      var schedule = other as FENRARAOutdoorSchedule;
      if (schedule == null)
        return false;

      var result = true;
      foreach (KeyValuePair<string, Parameter> pair in _parameters)
      {
        // Both schedules fill their dictionaries with the same three keys in their constructors,
        // so the indexer finds a match; the result is true only if every pair of children compares
        // equal.
        result &= pair.Value.Equals(schedule.Parameters[pair.Key]);
      }
      return result;
    }

    public void CopyValues(FENRARAOutdoorSchedule schedule)
    {
      // Events are detached so the three assignments below don't each raise a change; a single
      // Value change is raised after re-attaching instead.
      DeinitializeParameterEvents();

      TempStartDim.Value = schedule.TempStartDim.Value;
      TempStopDim.Value = schedule.TempStopDim.Value;
      DimLevel.Value = schedule.DimLevel.Value;
      
      InitializeParameterEvents();
      InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
    }

    public override string ToString()
    {
      // Builds one line per child: a child named X with value 40 gives "X: 40" followed by a
      // newline.
      var value = string.Empty;
      value += $"{TempStartDim.Name}: {TempStartDim.Value}{System.Environment.NewLine}";
      value += $"{TempStopDim.Name}: {TempStopDim.Value}{System.Environment.NewLine}";
      value += $"{DimLevel.Name}: {DimLevel.Value}{System.Environment.NewLine}";
      return value;
    }

    public override object Clone()
    {
      return new FENRARAOutdoorSchedule(this);
    }

    /// <summary>
    /// The cast throws if other is not an FENRARAOutdoorSchedule. Status and message are copied too.
    /// Unlike CopyValues, no change event is raised afterwards.
    /// </summary>
    public override void Copy(Parameter other)
    {
      var sched = (FENRARAOutdoorSchedule)other;

      DeinitializeParameterEvents();

      _tempStartDim.Copy(sched.TempStartDim);
      _tempStopDim.Copy(sched.TempStopDim);
      _dimLevel.Copy(sched.DimLevel);
      Status = sched.Status;
      StatusMessage = sched.StatusMessage;

      InitializeParameterEvents();
    }

    public override void Clip()
    {
      foreach (Parameter parameter in _parameters.Values)
      {
        parameter.Clip();
      }
      // Children are clipped first, so the combined status and message stored in the base fields
      // reflect their clipped state.
      _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
    }

    public override void Validate()
    {
      foreach (Parameter parameter in _parameters.Values)
      {
        parameter.Validate();
      }
      _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
    }

    public override SerializedFeatureItemData Serialize()
    {
      // Each child's serialized form is added as one item value, in dictionary enumeration order.
      var data = new SerializedFeatureItemData(ReadableName, "", "", null);

      foreach (Parameter parameter in _parameters.Values)
      {
        data.ItemValues.Add(parameter.Serialize());
      }

      return data;
    }

    private void InitializeParameterEvents()
    {
      foreach (Parameter parameter in _parameters.Values)
      {
        parameter.ParameterChanged += InvokeParameterChanged;
      }
    }

    private void DeinitializeParameterEvents()
    {
      foreach (Parameter parameter in _parameters.Values)
      {
        parameter.ParameterChanged -= InvokeParameterChanged;
      }
    }

    /// <summary>
    /// Forwards the child's PropertyThatChanged to the base overload, so a change in any child is
    /// reported as a change of the schedule.
    /// </summary>
    private void InvokeParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
    {
      InvokeParameterChanged(eventArgs.PropertyThatChanged);
    }

    private void InitializeParameterCollection()
    {
      // Dictionary.Add throws on a duplicate key, so this must run only once per instance; each
      // constructor calls it once, before InitializeParameterEvents.
      _parameters.Add(FENRARAOutdoorParameters.DimLevel, _dimLevel);
      _parameters.Add(FENRARAOutdoorParameters.TempStartDim, _tempStartDim);
      _parameters.Add(FENRARAOutdoorParameters.TempStopDim, _tempStopDim);
    }
  }
}
