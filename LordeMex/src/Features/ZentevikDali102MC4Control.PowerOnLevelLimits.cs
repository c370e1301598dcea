/*
 * Exposes the minimum, maximum and border status of the control's power-on sliders as public
 * properties. Four sliders get a minimum and a maximum, and the first two also get a status. Each
 * getter reads the slider directly. Each setter compares the new value with a private cached
 * field, updates that field, and hands the slider assignment to Threading.ExecuteAction together
 * with this control. Every accessor and every action body calls AssertNotDisposed first, so use
 * after disposal is caught both when a property is touched and when the slider assignment runs.
 */
using Utility;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Custom widget class for Zentevik DALi-2 MC4 feature
    /// </summary>
    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// Maximum of the first slider, slPowerOnLevel. The getter reads the slider itself rather
        /// than _powerOnLevelMax, so it reports what the slider holds once ExecuteAction has
        /// applied a value.
        /// </summary>
        public int PowerOnLevelMax
        {
            get
            {
                AssertNotDisposed();
                return slPowerOnLevel.Maximum;
            }

            set
            {
                AssertNotDisposed();
                // Equality is tested against the cached field, not the slider. Writing the same
                // value twice, e.g. 254 then 254, therefore reaches the slider only once.
                if (_powerOnLevelMax != value)
                {
                    // The field is updated before ExecuteAction is called, so a repeated write is
                    // filtered here without depending on when the slider assignment runs.
                    _powerOnLevelMax = value;
                    Threading.ExecuteAction(() =>
                    {
                        // Checked again inside the action because it runs apart from the setter,
                        // and the control may have been disposed in between.
                        AssertNotDisposed();
                        slPowerOnLevel.Maximum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Same pattern as PowerOnLevelMax, applied to slPowerOnSlider2 with its own cached field
        /// _powerOnLevelMax2.
        /// </summary>
        public int PowerOnLevelMax2
        {
            get
            {
                AssertNotDisposed();
                return slPowerOnSlider2.Maximum;
            }

            set
            {
                AssertNotDisposed();
                if (_powerOnLevelMax2 != value)
                {
                    _powerOnLevelMax2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        AssertNotDisposed();
                        slPowerOnSlider2.Maximum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Maximum for slPowerOnSlider3, cached in _powerOnLevelMax3.
        /// </summary>
        public int PowerOnLevelMax3
        {
            get
            {
                AssertNotDisposed();
                return slPowerOnSlider3.Maximum;
            }

            set
            {
                AssertNotDisposed();
                if (_powerOnLevelMax3 != value)
                {
                    _powerOnLevelMax3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        AssertNotDisposed();
                        slPowerOnSlider3.Maximum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Maximum for slPowerOnSlider4, cached in _powerOnLevelMax4.
        /// </summary>
        public int PowerOnLevelMax4
        {
            get
            {
                AssertNotDisposed();
                return slPowerOnSlider4.Maximum;
            }

            set
            {
                AssertNotDisposed();
                if (_powerOnLevelMax4 != value)
                {
                    _powerOnLevelMax4 = value;
                    Threading.ExecuteAction(() =>
                    {
                        AssertNotDisposed();
                        slPowerOnSlider4.Maximum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Minimum of slPowerOnLevel. It is set in its own ExecuteAction call, separate from
        /// PowerOnLevelMax, so a caller changing both limits issues two independent slider updates.
        /// </summary>
        public int PowerOnLevelMin
        {
            get
            {
                AssertNotDisposed();
                return slPowerOnLevel.Minimum;
            }

            set
            {
                AssertNotDisposed();
                if (_powerOnLevelMin != value)
                {
                    _powerOnLevelMin = value;
                    Threading.ExecuteAction(() =>
                    {
                        AssertNotDisposed();
                        slPowerOnLevel.Minimum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Minimum for slPowerOnSlider2, cached in _powerOnLevelMin2.
        /// </summary>
        public int PowerOnLevelMin2
        {
            get
            {
                AssertNotDisposed();
                return slPowerOnSlider2.Minimum;
            }

            set
            {
                AssertNotDisposed();
                if (_powerOnLevelMin2 != value)
                {
                    _powerOnLevelMin2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        AssertNotDisposed();
                        slPowerOnSlider2.Minimum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Minimum for slPowerOnSlider3, cached in _powerOnLevelMin3.
        /// </summary>
        public int PowerOnLevelMin3
        {
            get
            {
                AssertNotDisposed();
                return slPowerOnSlider3.Minimum;
            }

            set
            {
                AssertNotDisposed();
                if (_powerOnLevelMin3 != value)
                {
                    _powerOnLevelMin3 = value;
                    Threading.ExecuteAction(() =>
                    {
                        AssertNotDisposed();
                        slPowerOnSlider3.Minimum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Minimum for slPowerOnSlider4, cached in _powerOnLevelMin4.
        /// </summary>
        public int PowerOnLevelMin4
        {
            get
            {
                AssertNotDisposed();
                return slPowerOnSlider4.Minimum;
            }

            set
            {
                AssertNotDisposed();
                if (_powerOnLevelMin4 != value)
                {
                    _powerOnLevelMin4 = value;
                    Threading.ExecuteAction(() =>
                    {
                        AssertNotDisposed();
                        slPowerOnSlider4.Minimum = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Border status shown by slPowerOnLevel through its WidgetStatus property. The value is
        /// compared with != against _powerOnLevelStatus in the same way as the numeric limits, so
        /// setting an unchanged status does nothing.
        /// </summary>
        public BorderStatus PowerOnLevelStatus
        {
            get
            {
                AssertNotDisposed();
                return slPowerOnLevel.WidgetStatus;
            }

            set
            {
                AssertNotDisposed();
                if (_powerOnLevelStatus != value)
                {
                    _powerOnLevelStatus = value;
                    Threading.ExecuteAction(() =>
                    {
                        AssertNotDisposed();
                        slPowerOnLevel.WidgetStatus = value;
                    }, this);
                }
            }
        }

        /// <summary>
        /// Status for slPowerOnSlider2, cached in _powerOnLevelStatus2 and applied to that slider's
        /// WidgetStatus through the same ExecuteAction path.
        /// </summary>
        public BorderStatus PowerOnLevelStatus2
        {
            get
            {
                AssertNotDisposed();
                return slPowerOnSlider2.WidgetStatus;
            }

            set
            {
                AssertNotDisposed();
                if (_powerOnLevelStatus2 != value)
                {
                    _powerOnLevelStatus2 = value;
                    Threading.ExecuteAction(() =>
                    {
                        AssertNotDisposed();
                        slPowerOnSlider2.WidgetStatus = value;
                    }, this);
                }
            }
        }
    }
}
