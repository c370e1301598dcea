using FeatureGenerics.ViewModel;
using FeaturesHandler.DataHandler;
using FeatureGenerics.DataHandler;
using Utility;

namespace FeaturesHandler
{
    /// <summary>
    /// Carries the information of one feature of a device: its handlers, view model and settings.
    /// </summary>
    public interface IFeatureInfo
    {
        IScriptDataHandler ScriptHandler { get; }

        IFileDataHandler FileHandler { get; }

        IFeatureDataHandlerFacade DataHandlerFacade { get; }

        IFeatures Feature { get; }

        bool Selected { get; set; }

        FeatureViewModel ViewModel { get; }

        IFeatureSettings FeatureSettings { get; }

        FeatureType FeatureType { get; set; }

        bool IsOemReadProtected { get; set; }

        bool IsOemWriteProtectable { get; set; }

        bool IsWrittenToDevice { get; set; }

        bool IsSoftwareOnlyFeature { get; set; }
    }
}
