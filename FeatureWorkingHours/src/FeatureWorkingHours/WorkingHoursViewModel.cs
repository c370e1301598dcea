using FeatureGenerics.ViewModel;
using System.Linq;

namespace FeatureWorkingHours
{
  /// <summary>
  /// View model of the WorkingHours feature for a UI.
  /// </summary>
  public sealed class WorkingHoursViewModel : WorkingHoursViewModelData
  {
    #region Constructor

    /// <summary>
    /// Constructs a new view model from the WorkingHours feature.
    /// </summary>
    /// <param name="featureId">ID of the WorkingHours feature</param>
    /// <param name="readableName">Readable name of the WorkingHours feature</param>
    /// <param name="featureVersion">version of the WorkingHours feature</param>
    /// <param name="featureIdExtension">Optional extension of the feature ID.</param>
    public WorkingHoursViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
      : base(featureId, readableName, featureVersion, featureIdExtension)
    {
      // Subscribed after base construction, so the initial default values do not raise events.
      SubscribeEvents();
    }

    #endregion

    #region Public Functions

    public override void Copy(FeatureViewModel model)
    {
      // Handlers are detached during the copy so each parameter change does not fire; one
      // aggregate change event is raised afterwards instead.
      UnsubscribeEvents();
      base.Copy(model);
      SubscribeEvents();
      InvokeViewModelChanged(false);
    }

    #endregion
  }
}
