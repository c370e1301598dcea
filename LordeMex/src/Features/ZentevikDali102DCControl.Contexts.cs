namespace LordeMex.Features
{
    /// <summary>
    /// The queued-update contexts the property setters of ZentevikDali102DCControl.MaxAndMinLevel.cs create: each
    /// holds the value of one setter call and applies it to the widget the property's getter reads.
    /// </summary>
    public partial class ZentevikDali102DCControl
    {
        private sealed class MaxLevelMin2Context
        {
            public ZentevikDali102DCControl Owner;
            public int value;

            public void Apply()
            {
                Owner.slMaxLevel2.Minimum = value;
            }
        }

        private sealed class MaxLevelMinInnerContext
        {
            public ZentevikDali102DCControl Owner;
            public int value;

            public void Apply()
            {
                Owner.slMaxLevel.InnerMinValue = value;
            }
        }

        private sealed class MaxLevelMinInner2Context
        {
            public ZentevikDali102DCControl Owner;
            public int value;

            public void Apply()
            {
                Owner.slMaxLevel2.InnerMinValue = value;
            }
        }

        private sealed class MaxLevelStatusContext
        {
            public ZentevikDali102DCControl Owner;
            public BorderStatus value;

            public void Apply()
            {
                Owner.slMaxLevel.WidgetStatus = value;
            }
        }

        private sealed class MaxLevelStatus2Context
        {
            public ZentevikDali102DCControl Owner;
            public BorderStatus value;

            public void Apply()
            {
                Owner.slMaxLevel2.WidgetStatus = value;
            }
        }

        private sealed class MaxLevelStatusMessageContext
        {
            public ZentevikDali102DCControl Owner;
            public string value;

            public void Apply()
            {
                Owner._decoratorMaxLevel.StatusMessage = value;
            }
        }

        private sealed class MaxLevelStatusMessage2Context
        {
            public ZentevikDali102DCControl Owner;
            public string value;

            public void Apply()
            {
                Owner._decoratorMaxLevel_2.StatusMessage = value;
            }
        }

        private sealed class MinLevelContext
        {
            public ZentevikDali102DCControl Owner;
            public int value;

            public void Apply()
            {
                Owner.slMinLevel.Value = value;
            }
        }

        private sealed class MinLevel2Context
        {
            public ZentevikDali102DCControl Owner;
            public int value;

            public void Apply()
            {
                Owner.slMinLevel2.Value = value;
            }
        }

        private sealed class MinLevelMaxContext
        {
            public ZentevikDali102DCControl Owner;
            public int value;

            public void Apply()
            {
                Owner.slMinLevel.Maximum = value;
            }
        }

        /// <summary>
        /// Keeps each channel's min and max sliders apart: the max level may not go below the min level,
        /// and the min level not above the max level (the inner limits the view also sets).
        /// </summary>
        private void UpdateLevelLimits()
        {
            slMaxLevel.InnerMinValue = slMinLevel.Value;
            slMinLevel.InnerMaxValue = slMaxLevel.Value;
            slMaxLevel2.InnerMinValue = slMinLevel2.Value;
            slMinLevel2.InnerMaxValue = slMaxLevel2.Value;
        }
    }
}
