/*
 * Fills a CCT view model from the properties the device reports. Apply checks the model's type.
 * The device's CCT mode is then mapped to the feature's mode. In the zero-valued mode, up to ten
 * listed values are appended to CctList, and then the model is validated.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureCct;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using Utility;

internal static class CctValidator
{
    internal static void Apply(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        var vM = model as CctViewModel;
        if (vM == null)
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

        InitializeCctViewModel(properties as IPropertiesCct, vM);
    }

    /// <summary>
    /// Maps device List to Default and Flex to TotalCct. Any other device mode throws.
    /// </summary>
    private static FeatureCct.CctMode Convert(DeviceLayerInterface.CctMode cctMode)
    {
        switch (cctMode)
        {
            case DeviceLayerInterface.CctMode.List:
                return FeatureCct.CctMode.Default;
            case DeviceLayerInterface.CctMode.Flex:
                return FeatureCct.CctMode.TotalCct;
            default:
                throw new ArgumentException("Can't determine feature CCT mode!");
        }
    }

    private static void InitializeCctViewModel(IPropertiesCct properties, CctViewModelData model)
    {
        // For a device without CCT properties, the model is left unchanged and is not validated.
        if (properties is null)
            return;
                    
        if (!(properties.CctMode is null))
        {
            model.CctModeValue = Convert(properties.CctMode.Value);
        }

        // This runs when the mode is the enum's zero value. If the device reports no mode, the
        // model's existing mode decides.
        if (model.CctModeValue == 0)
        {
            int listCount = 0;
            if(properties.CctTotalList is null == false)
            {
                listCount = (int)properties.CctTotalList;
            }
            int?[] cctVal = new int?[] { properties.CctValue1, properties.CctValue2, properties.CctValue3, properties.CctValue4, properties.CctValue5, properties.CctValue6, properties.CctValue7, properties.CctValue8, properties.CctValue9, properties.CctValue10};

            // Only the first CctTotalList slots count. With a total of 3 and values 2700, null,
            // 4000, 5000, the list gets 2700 and 4000. A missing total adds nothing.
            for (int i = 0; i < cctVal.Length; i++)
            {
                if(i < listCount)      //Doesn't add values over the total list count
                {
                    if (cctVal[i] != null)
                    {
                        model.CctList.Add((int)cctVal[i]);
                    }
                }
            }
        }
        
        model.Validate();
    }
}
