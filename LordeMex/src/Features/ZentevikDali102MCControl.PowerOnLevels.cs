/*
 * Exposes three power-on levels as integer properties, each backed by a checkbox, a slider and
 * cached fields for the value, minimum and maximum. Getters read the live controls, so they
 * reflect what the user has changed, while setters compare against the cached fields to decide
 * whether to write the slider. The NotApplicable sentinel is held by the checkbox, not the slider.
 * Every control write goes through Utility.Threading.ExecuteAction together with this control.
 */
using System.Windows.Forms;
using Utility;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace LordeMex.Features {
    public partial class ZentevikDali102MCControl : UserControl {
        #region PowerOnLevel

        /// <summary>
        /// Reports NotApplicable while the box is checked, otherwise the slider position.
        /// ThrowIfDisposed runs before every read and write of these properties.
        /// </summary>
        public int PowerOnLevel {
            get {
                ThrowIfDisposed();
                return chkPowerOnLevel.Checked
                    ? SpecialConstants.Dali103LogicalLevel.NotApplicable
                    : slPowerOnLevel.Value;
            }
            // Example: with _powerOnLevel at 0, assigning 200 stores 200 in the field, writes 200
            // to the slider and clears the checkbox; assigning 200 again skips the slider write
            // but still clears the checkbox.
            set {
                ThrowIfDisposed();
                // The sentinel only ticks the checkbox; the slider and _powerOnLevel keep their
                // earlier values, so clearing the box later shows the old level again.
                if (value == SpecialConstants.Dali103LogicalLevel.NotApplicable) {
                    Utility.Threading.ExecuteAction(() => chkPowerOnLevel.Checked = true, this);
                } else {
                    // The comparison is against the cached field, not the slider, so a slider the
                    // user moved since the last set is not rewritten when that same value is
                    // assigned again.
                    if (_powerOnLevel != value) {
                        _powerOnLevel = value;
                        Utility.Threading.ExecuteAction(() => slPowerOnLevel.Value = value, this);
                    }
                    // Runs for every non-sentinel value, changed or not, so afterwards the getter
                    // reports the slider position.
                    Utility.Threading.ExecuteAction(() => chkPowerOnLevel.Checked = false, this);
                }
            }
        }

        /// <summary>
        /// The getter reads the slider's current Minimum, while the setter skips the write whenever
        /// the value equals the one last cached in _powerOnLevelMin.
        /// </summary>
        public int PowerOnLevelMin {
            get {
                ThrowIfDisposed();
                return slPowerOnLevel.Minimum;
            }
            set {
                ThrowIfDisposed();
                if (_powerOnLevelMin != value) {
                    _powerOnLevelMin = value;
                    Utility.Threading.ExecuteAction(() => slPowerOnLevel.Minimum = value, this);
                }
            }
        } 

        /// <summary>
        /// Same scheme as the minimum, with its own cache in _powerOnLevelMax.
        /// </summary>
        public int PowerOnLevelMax {
            get {
                ThrowIfDisposed();
                return slPowerOnLevel.Maximum;
            }
            set {
                ThrowIfDisposed();
                if (_powerOnLevelMax != value) {
                    _powerOnLevelMax = value;
                    Utility.Threading.ExecuteAction(() => slPowerOnLevel.Maximum = value, this);
                }
            }
        } 
        
        #endregion

        #region PowerOnLevel2

        /// <summary>
        /// Same behaviour as PowerOnLevel, using chkPowerOnLevel2, slPowerOnSlider2 and the cache
        /// _powerOnLevel2.
        /// </summary>
        public int PowerOnLevel2 {
            get {
                ThrowIfDisposed();
                return chkPowerOnLevel2.Checked
                    ? SpecialConstants.Dali103LogicalLevel.NotApplicable
                    : slPowerOnSlider2.Value;
            }
            set {
                ThrowIfDisposed();
                // Ticks only chkPowerOnLevel2, leaving slPowerOnSlider2 and _powerOnLevel2 as they
                // were.
                if (value == SpecialConstants.Dali103LogicalLevel.NotApplicable) {
                    Utility.Threading.ExecuteAction(() => chkPowerOnLevel2.Checked = true, this);
                } else {
                    if (_powerOnLevel2 != value) {
                        _powerOnLevel2 = value;
                        Utility.Threading.ExecuteAction(() => slPowerOnSlider2.Value = value, this);
                    }
                    Utility.Threading.ExecuteAction(() => chkPowerOnLevel2.Checked = false, this);
                }
            }
        }

        /// <summary>
        /// Reads slPowerOnSlider2's live Minimum; writes only when the value differs from
        /// _powerOnLevelMin2.
        /// </summary>
        public int PowerOnLevelMin2 {
            get {
                ThrowIfDisposed();
                return slPowerOnSlider2.Minimum;
            }
            set {
                ThrowIfDisposed();
                if (_powerOnLevelMin2 != value) {
                    _powerOnLevelMin2 = value;
                    Utility.Threading.ExecuteAction(() => slPowerOnSlider2.Minimum = value, this);
                }
            }
        }

        /// <summary>
        /// Reads slPowerOnSlider2's live Maximum; writes only when the value differs from
        /// _powerOnLevelMax2.
        /// </summary>
        public int PowerOnLevelMax2 {
            get {
                ThrowIfDisposed();
                return slPowerOnSlider2.Maximum;
            }
            set {
                ThrowIfDisposed();
                if (_powerOnLevelMax2 != value) {
                    _powerOnLevelMax2 = value;
                    Utility.Threading.ExecuteAction(() => slPowerOnSlider2.Maximum = value, this);
                }
            }
        } 
        
        #endregion

        #region PowerOnLevel3

        /// <summary>
        /// Third copy of the pattern, using chkPowerOnLevel3, slPowerOnSlider3 and _powerOnLevel3.
        /// </summary>
        public int PowerOnLevel3 {
            get {
                ThrowIfDisposed();
                return chkPowerOnLevel3.Checked
                    ? SpecialConstants.Dali103LogicalLevel.NotApplicable
                    : slPowerOnSlider3.Value;
            }
            set {
                ThrowIfDisposed();
                if (value == SpecialConstants.Dali103LogicalLevel.NotApplicable) {
                    Utility.Threading.ExecuteAction(() => chkPowerOnLevel3.Checked = true, this);
                } else {
                    // Compared with the cache, not slPowerOnSlider3, as in the first group.
                    if (_powerOnLevel3 != value) {
                        _powerOnLevel3 = value;
                        Utility.Threading.ExecuteAction(() => slPowerOnSlider3.Value = value, this);
                    }
                    Utility.Threading.ExecuteAction(() => chkPowerOnLevel3.Checked = false, this);
                }
            }
        }

        /// <summary>
        /// Reads slPowerOnSlider3's live Minimum; writes only when the value differs from
        /// _powerOnLevelMin3.
        /// </summary>
        public int PowerOnLevelMin3 {
            get {
                ThrowIfDisposed();
                return slPowerOnSlider3.Minimum;
            }
            set {
                ThrowIfDisposed();
                if (_powerOnLevelMin3 != value) {
                    _powerOnLevelMin3 = value;
                    Utility.Threading.ExecuteAction(() => slPowerOnSlider3.Minimum = value, this);
                }
            }
        }

        /// <summary>
        /// Reads slPowerOnSlider3's live Maximum; writes only when the value differs from
        /// _powerOnLevelMax3.
        /// </summary>
        public int PowerOnLevelMax3 {
            get {
                ThrowIfDisposed();
                return slPowerOnSlider3.Maximum;
            }
            set {
                ThrowIfDisposed();
                if (_powerOnLevelMax3 != value) {
                    _powerOnLevelMax3 = value;
                    Utility.Threading.ExecuteAction(() => slPowerOnSlider3.Maximum = value, this);
                }
            }
        } 
        
        #endregion
    }
}
