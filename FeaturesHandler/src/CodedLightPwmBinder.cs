/*
 * Copies coded-light calibration data into a CodedLightPwmViewModel. Values are first written into
 * a clone of the view model's data: the two generic values, one average duty cycle for each dim
 * level from 10 to 100 in steps of 10, and a 5 by 5 offset table for each level. The clone is then
 * validated and copied back, so the view model is only written once, after every field has been
 * filled.
 */
using System.Linq;
using FeatureCodedLightPwm;
using FeatureGenerics.ViewModel;
using FeaturesHandler.FileHandler;

internal static class CodedLightPwmBinder
{
    internal static void ApplyCodedLightSettings(CodedLightData codedLightData,
                                                 CodedLightPwmViewModel viewModel)
    {
        // The cast throws InvalidCastException if Clone returns anything other than
        // CodedLightPwmViewModelData; later edits go to this copy until Copy runs.
        var data = (CodedLightPwmViewModelData)viewModel.Clone();

        data.CalibratedLedCurrent.Value = codedLightData.GenericInfo.CalibratedLedCurrent;
        data.ReferenceVoltage.Value = codedLightData.GenericInfo.RefVoltage;
        // First throws InvalidOperationException when no entry has that DimLevel, so all ten
        // levels must be present; if a level appears twice, the first entry wins. Because of these
        // lookups, the offset calls below only run once every level has been found.
        data.DutyCycle10Percent.Value = codedLightData.PwmConfig.First(o => o.DimLevel == 10).DutyCycleAvg;
        data.DutyCycle20Percent.Value = codedLightData.PwmConfig.First(o => o.DimLevel == 20).DutyCycleAvg;
        data.DutyCycle30Percent.Value = codedLightData.PwmConfig.First(o => o.DimLevel == 30).DutyCycleAvg;
        data.DutyCycle40Percent.Value = codedLightData.PwmConfig.First(o => o.DimLevel == 40).DutyCycleAvg;
        data.DutyCycle50Percent.Value = codedLightData.PwmConfig.First(o => o.DimLevel == 50).DutyCycleAvg;
        data.DutyCycle60Percent.Value = codedLightData.PwmConfig.First(o => o.DimLevel == 60).DutyCycleAvg;
        data.DutyCycle70Percent.Value = codedLightData.PwmConfig.First(o => o.DimLevel == 70).DutyCycleAvg;
        data.DutyCycle80Percent.Value = codedLightData.PwmConfig.First(o => o.DimLevel == 80).DutyCycleAvg;
        data.DutyCycle90Percent.Value = codedLightData.PwmConfig.First(o => o.DimLevel == 90).DutyCycleAvg;
        data.DutyCycle100Percent.Value = codedLightData.PwmConfig.First(o => o.DimLevel == 100).DutyCycleAvg;
        // Each call fills one per-level offset container in place; the byte argument is matched
        // against DimLevel.
        SetParameters (codedLightData, data.Offset10Percent, 10);
        SetParameters (codedLightData, data.Offset20Percent, 20);
        SetParameters (codedLightData, data.Offset30Percent, 30);
        SetParameters (codedLightData, data.Offset40Percent, 40);
        SetParameters (codedLightData, data.Offset50Percent, 50);
        SetParameters (codedLightData, data.Offset60Percent, 60);
        SetParameters (codedLightData, data.Offset70Percent, 70);
        SetParameters (codedLightData, data.Offset80Percent, 80);
        SetParameters (codedLightData, data.Offset90Percent, 90);
        SetParameters (codedLightData, data.Offset100Percent, 100);
        // Validation runs on the fully populated clone, before anything reaches the view model.
        data.Validate();
        viewModel.Copy(data);
    }

    /// <summary>
    /// Fills a table whose row index is the "from" point, taken as (int)OffsetPoint, and whose
    /// field is the "to" point. For example, PwmOffsetFromP1.PwmOffsetToMh goes to
    /// Parameters[(int)OffsetPoint.Plus1].MinusH.
    /// </summary>
    private static void SetParameters(CodedLightData codedLightData,
                                      ContainerParameter<Offset> viewModelOffsets,
                                      byte percent)
    {
        var configData = codedLightData.PwmConfig.FirstOrDefault(o => o.DimLevel == percent);
        // With no matching level, the container keeps its cloned values.
        if(configData == null) return;
        
        viewModelOffsets.Parameters[(int)(OffsetPoint.Minus1)].MinusOne.Value = configData.PwmOffsetFromM1.PwmOffsetToM1;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Minus1)].Zero.Value = configData.PwmOffsetFromM1.PwmOffsetToPz;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Minus1)].PlusOne.Value = configData.PwmOffsetFromM1.PwmOffsetToP1;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Minus1)].MinusH.Value = configData.PwmOffsetFromM1.PwmOffsetToMh;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Minus1)].PlusH.Value = configData.PwmOffsetFromM1.PwmOffsetToPh;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Plus1)].MinusOne.Value = configData.PwmOffsetFromP1.PwmOffsetToM1;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Plus1)].Zero.Value = configData.PwmOffsetFromP1.PwmOffsetToPz;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Plus1)].PlusOne.Value = configData.PwmOffsetFromP1.PwmOffsetToP1;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Plus1)].MinusH.Value = configData.PwmOffsetFromP1.PwmOffsetToMh;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Plus1)].PlusH.Value = configData.PwmOffsetFromP1.PwmOffsetToPh;
        viewModelOffsets.Parameters[(int)(OffsetPoint.MinusH)].MinusOne.Value = configData.PwmOffsetFromMh.PwmOffsetToM1;
        viewModelOffsets.Parameters[(int)(OffsetPoint.MinusH)].Zero.Value = configData.PwmOffsetFromMh.PwmOffsetToPz;
        viewModelOffsets.Parameters[(int)(OffsetPoint.MinusH)].PlusOne.Value = configData.PwmOffsetFromMh.PwmOffsetToP1;
        viewModelOffsets.Parameters[(int)(OffsetPoint.MinusH)].MinusH.Value = configData.PwmOffsetFromMh.PwmOffsetToMh;
        viewModelOffsets.Parameters[(int)(OffsetPoint.MinusH)].PlusH.Value = configData.PwmOffsetFromMh.PwmOffsetToPh;
        viewModelOffsets.Parameters[(int)(OffsetPoint.PlusH)].MinusOne.Value = configData.PwmOffsetFromPh.PwmOffsetToM1;
        viewModelOffsets.Parameters[(int)(OffsetPoint.PlusH)].Zero.Value = configData.PwmOffsetFromPh.PwmOffsetToPz;
        viewModelOffsets.Parameters[(int)(OffsetPoint.PlusH)].PlusOne.Value = configData.PwmOffsetFromPh.PwmOffsetToP1;
        viewModelOffsets.Parameters[(int)(OffsetPoint.PlusH)].MinusH.Value = configData.PwmOffsetFromPh.PwmOffsetToMh;
        viewModelOffsets.Parameters[(int)(OffsetPoint.PlusH)].PlusH.Value = configData.PwmOffsetFromPh.PwmOffsetToPh;
        // The Zero row and the Zero column take the "Pz" fields of the source data.
        viewModelOffsets.Parameters[(int)(OffsetPoint.Zero)].MinusOne.Value = configData.PwmOffsetFromPz.PwmOffsetToM1;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Zero)].Zero.Value = configData.PwmOffsetFromPz.PwmOffsetToPz;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Zero)].PlusOne.Value = configData.PwmOffsetFromPz.PwmOffsetToP1;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Zero)].MinusH.Value = configData.PwmOffsetFromPz.PwmOffsetToMh;
        viewModelOffsets.Parameters[(int)(OffsetPoint.Zero)].PlusH.Value = configData.PwmOffsetFromPz.PwmOffsetToPh;
    }
}
