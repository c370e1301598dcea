using System;
using System.Linq;

namespace AlveRia
{
    /// <summary>
    /// Clamps a requested width to the range spanned by CALVETOValues and writes the result back into
    /// CalvetoValue. CALVETOValues must hold at least one entry, because Max() and Min() throw on an empty
    /// list.
    /// </summary>
    public static class CALVETOUtility
    {
        public static int CalculatePwmWidthValue(CALVETOViewModelData model)
        {
            int newValue;
            // A value of zero or below counts as unset, so the parameter value is used instead,
            // e.g. CalvetoValue 0 with parameter value 300 gives 300 before clamping.
            if (model.CalvetoValue <= 0)
            {
                newValue = Convert.ToInt32(model.CALVETOValue.Value);
            }
            else
            {
                newValue = Convert.ToInt32(model.CalvetoValue);
            }

            var maximumValue = model.CALVETOValues.Max();
            var minPossibleValue = model.CALVETOValues.Min();

            // Only the outer bounds are applied, so a value that lies between two listed steps is
            // kept as it is.
            if (newValue < minPossibleValue)
            {
                newValue = minPossibleValue;
            }
            else if (newValue > maximumValue)
            {
                newValue = maximumValue;
            }
            model.CalvetoValue = newValue;
            return newValue;
        }
    }
}
