using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureWorkingHours
{
  /// <summary>
  /// View model for the WorkingHours feature.
  /// </summary>
  public class WorkingHoursViewModelData : FeatureViewModel
  {
    #region Constructor

    /// <summary>
    /// Constructs a new view model from the WorkingHours feature.
    /// </summary>
    /// <param name="featureId">ID of the WorkingHours feature</param>
    /// <param name="readableName">Readable name of the WorkingHours feature</param>
    /// <param name="featureVersion">version of the WorkingHours feature</param>
    /// <param name="featureIdExtension">Optional extension of the feature ID.</param>
    public WorkingHoursViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
      : base(featureId, readableName, featureVersion, featureIdExtension)
    {
      // The dictionary must exist before WorkingHours is touched, because the property looks the
      // parameter up in it.
      InitializeParameterDictionary();
      HasEnabled = false;
      // The allowed range is 0 through int.MaxValue, so negative counts fail validation.
      WorkingHours.Max = int.MaxValue;
      WorkingHours.Min = 0;
      WorkingHours.Value = 0;
    }

    /// <summary>
    /// Used by Clone. The dictionary is rebuilt first so that base.Copy fills fresh parameter
    /// instances and does not share them with the source.
    /// </summary>
    private WorkingHoursViewModelData(WorkingHoursViewModelData model)
      : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
    {
      InitializeParameterDictionary();
      base.Copy(model);
    }

    #endregion

    #region Properties

    public Parameter<int> WorkingHours
    {
      get { return (Parameter<int>)Parameters[ParameterKeys.WorkingHoursKey]; }
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Deep clones this instance.
    /// </summary>
    public override object Clone()
    {
      return new WorkingHoursViewModelData(this);
    }

    /// <summary>
    /// Compares a view model with this object
    /// </summary>
    /// <param name="other">Other object</param>
    /// <param name="compareEnable">if true also enable will be checked</param>
    /// <param name="compareConfiguration">if true the configurations will be checked for equality</param>
    public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
    {
      // Returns false for any other view model type before the parameter-wise comparison is done.
      var model = other as WorkingHoursViewModelData;

      if (model == null)
        return false;

      return EqualsWithParams(other, compareEnable, compareConfiguration);
    }

    /// <summary>
    /// Deep copies all data from the other object to this object
    /// </summary>
    /// <param name="model">Other object</param>
    public override void Copy(FeatureViewModel model)
    {
      // Raises the change event after the data is copied, so listeners see the new values.
      base.Copy(model);
      InvokeViewModelChanged(true);
    }

    #endregion

    #region Protected Functions

    /// <summary>
    /// Initializes the parameter dictionary and all parameters in the dictionary.
    /// </summary>
    public override sealed void InitializeParameterDictionary()
    {
      Parameters = new System.Collections.Generic.Dictionary<string, Parameter>
      {
        {
          ParameterKeys.WorkingHoursKey,
          new Parameter<int>(ParameterKeys.WorkingHoursKey, Strings.ParameterDisplayName, false, UInt64.MaxValue, true)
          {
            Unit = FeatureGenericStrings.ViewModel_Hours
          }
        }
      };
    }

    #endregion

    #region Sub Class

    /// <summary>
    /// One key is used both to store and to fetch the parameter, so the cast in WorkingHours always
    /// finds a Parameter&lt;int&gt;.
    /// </summary>
    private static class ParameterKeys
    {
      public static string WorkingHoursKey
      {
        get { return "WorkingHours"; }
      }
    }

    #endregion
  }
}
