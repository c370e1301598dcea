/*
 * Exposes settings of the numbered slMinLevel sliders as properties: their minimum, their inner
 * maximum and their border status. Getters read the current value straight from the slider.
 * Setters store the value in a private field and pass the slider assignment to
 * Threading.ExecuteAction along with this control. The minimum and status setters skip values
 * equal to the stored field, while the inner-maximum setters always pass the value on. Every
 * accessor calls VerifyObjectIsNotDisposed before anything else.
 */
using System.Windows.Forms;

using Languages;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Class representation of the ZentevikDali102MC4Control widget and the underlying data it encapsulates.
    /// </summary>
    public partial class ZentevikDali102MC4Control : UserControl
    {
        #region Accessor methods
        /// <summary>
        /// Minimum of the second slider. The getter reports the slider's own Minimum, so it
        /// reflects the slider even when the value was changed by something other than this setter.
        /// </summary>
        public int MinLevelMin2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.slMinLevel2.Minimum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // The check compares against the cached field, not the slider. If 5 is set twice
                // in a row, only the first 5 reaches the slider, even if the slider's Minimum
                // changed in between.
                if (_minLevelMin2 != value)
                {
                    _minLevelMin2 = value;
                    // The delegate captures value, so the slider gets exactly the number passed to
                    // this setter.
                    Threading.ExecuteAction(delegate ()
                    {
                        this.slMinLevel2.Minimum = value;
                    }
                    , this);
                }
            }
        }

        /// <summary>
        /// Same pattern as MinLevelMin2, applied to the third slider and its own cached field.
        /// </summary>
        public int MinLevelMin3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.slMinLevel3.Minimum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelMin3 != value)
                {
                    _minLevelMin3 = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        this.slMinLevel3.Minimum = value;
                    }
                    , this);
                }
            }
        }

        /// <summary>
        /// Same pattern for the fourth slider; each slider keeps a separate cached field, so the
        /// change checks do not affect one another.
        /// </summary>
        public int MinLevelMin4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.slMinLevel4.Minimum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelMin4 != value)
                {
                    _minLevelMin4 = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        this.slMinLevel4.Minimum = value;
                    }
                    , this);
                }
            }
        }

        /// <summary>
        /// Inner maximum of the first slider, slMinLevel, which has no numbered suffix.
        /// </summary>
        public int MinLevelMaxInner
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.slMinLevel.InnerMaxValue;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // There is no change check here. Every assignment, including a repeat of the
                // current value, overwrites the field and is passed on to Threading.ExecuteAction.
                _minLevelMaxInner = value;
                Threading.ExecuteAction(delegate ()
                {
                    this.slMinLevel.InnerMaxValue = value;
                }
                , this);
            }
        }

        /// <summary>
        /// Inner maximum of the second slider; it behaves like MinLevelMaxInner, with no change
        /// check.
        /// </summary>
        public int MinLevelMaxInner2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.slMinLevel2.InnerMaxValue;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                _minLevelMaxInner2 = value;
                Threading.ExecuteAction(delegate ()
                {
                    this.slMinLevel2.InnerMaxValue = value;
                }
                , this);
            }
        }

        /// <summary>
        /// Inner maximum of the third slider, handled the same way.
        /// </summary>
        public int MinLevelMaxInner3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.slMinLevel3.InnerMaxValue;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                _minLevelMaxInner3 = value;
                Threading.ExecuteAction(delegate ()
                {
                    this.slMinLevel3.InnerMaxValue = value;
                }
                , this);
            }
        }

        /// <summary>
        /// Inner maximum of the fourth slider, handled the same way.
        /// </summary>
        public int MinLevelMaxInner4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.slMinLevel4.InnerMaxValue;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                _minLevelMaxInner4 = value;
                Threading.ExecuteAction(delegate ()
                {
                    this.slMinLevel4.InnerMaxValue = value;
                }
                , this);
            }
        }

        /// <summary>
        /// Border status of the first slider, read back from its WidgetStatus property.
        /// </summary>
        public BorderStatus MinLevelStatus
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.slMinLevel.WidgetStatus;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // Unlike the inner-maximum setters, a status equal to the cached field is not sent
                // to the slider again.
                if (_minLevelStatus != value)
                {
                    _minLevelStatus = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        this.slMinLevel.WidgetStatus = value;
                    }
                    , this);
                }
            }
        }

        /// <summary>
        /// Status of the second slider, with the same cached-field check.
        /// </summary>
        public BorderStatus MinLevelStatus2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.slMinLevel2.WidgetStatus;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelStatus2 != value)
                {
                    _minLevelStatus2 = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        this.slMinLevel2.WidgetStatus = value;
                    }
                    , this);
                }
            }
        }

        /// <summary>
        /// Status of the third slider; it follows the same check against _minLevelStatus3 as the
        /// other status setters.
        /// </summary>
        public BorderStatus MinLevelStatus3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return this.slMinLevel3.WidgetStatus;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_minLevelStatus3 != value)
                {
                    _minLevelStatus3 = value;
                    Threading.ExecuteAction(delegate ()
                    {
                        this.slMinLevel3.WidgetStatus = value;
                    }
                    , this);
                }
            }
        }

        #endregion
    }
}
