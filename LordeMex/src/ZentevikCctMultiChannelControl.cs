/*
 * Exposes three sliders (CCT value, warm efficacy and cold efficacy) as plain properties so that
 * callers can read and set each value, its border status, its status message and its range without
 * touching the child controls. Each accessor calls EnsureNotDisposed first. Getters then read the
 * slider or its status decorator directly on the calling thread. Value, status and message setters
 * hand the assignment to Threading.ExecuteAction together with this control. Range setters write
 * Minimum or Maximum directly, and only the CCT range setters then pass a change handler to
 * Threading.ExecuteAction.
 */
using System.Windows.Forms;
using Utility;

namespace LordeMex
/*-<>-*/
{
    namespace Features
    /*-<>-*/
    {
        public partial class ZentevikCctMultiChannelControl : UserControl
        /*-<>-*/
        {
            /// <summary>
            /// Gets or sets if CCT value information.
            /// </summary>
            public int CctValue
            /*-<>-*/
            {
                // The read is not routed through Threading.ExecuteAction. Only the disposal check
                // stands between the caller and the slider's Value.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return sldCctValue.Value;
                }

                // The check here rejects a disposed control before any work is queued. The
                // assignment itself is then passed to Threading.ExecuteAction with this control.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    Threading.ExecuteAction( () =>
                    /*-<>-*/
                    {
                        // This check runs again when the action runs, because the check before the
                        // call covers only the moment of the call. A control disposed in between
                        // is therefore still caught before the slider is touched.
                        EnsureNotDisposed();
                        sldCctValue.Value = value;
                    },
                    this );
                }
            }

            /// <summary>
            /// Gets or sets the CctValue's  status.
            /// </summary>
            public BorderStatus CctValueStatus
            /*-<>-*/
            {
                // The border status is stored on the slider itself as WidgetStatus, so this
                // returns whatever the last completed setter left there.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return sldCctValue.WidgetStatus;
                }
                // Same pattern as CctValue: an outer disposal check, then the assignment as an
                // action with a second check inside it.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    Threading.ExecuteAction( () =>
                    /*-<>-*/
                    {
                        EnsureNotDisposed();
                        sldCctValue.WidgetStatus = value;
                    },
                    this );
                }
            }

            /// <summary>
            /// Gets or sets the status message of CctValue.
            /// </summary>
            public string CctValueStatusMessage
            /*-<>-*/
            {
                // The message lives on the status decorator that wraps the slider, not on the
                // slider, so it is read from _sliderCctValueStatusDecorator.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return _sliderCctValueStatusDecorator.StatusMessage;
                }
                // Writes go to the same decorator the getter reads, keeping the status message and
                // the CctValueStatus border in separate objects.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    Threading.ExecuteAction( () =>
                    /*-<>-*/
                    {
                        EnsureNotDisposed();
                        _sliderCctValueStatusDecorator.StatusMessage = value;
                    },
                    this );
                }
            }

            /// <summary>
            /// Gets or sets the inner minimum value of the CctValue.
            /// </summary>
            public int CctValueInnerMin
            /*-<>-*/
            {
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    // This reads Minimum, the same slider member the setter writes; the inner
                    // minimum follows the minimum CCT slider.
                    return sldCctValue.Minimum;
                }

                // Unlike the value setters, this one is not wrapped in an action.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    // Minimum is written first, directly on the calling thread.
                    // OnCctValueInnerMinChanged is therefore already able to see the new limit
                    // when it runs.
                    sldCctValue.Minimum = value;
                    // Setting CctValueInnerMin to 3000, for example, makes sldCctValue.Minimum
                    // 3000 at once, and then hands OnCctValueInnerMinChanged to
                    // Threading.ExecuteAction with this control.
                    Threading.ExecuteAction( OnCctValueInnerMinChanged,
                    this );
                }
            }

            /// <summary>
            /// Gets or sets the inner maximum value of the CctValue.
            /// </summary>
            public int CctValueInnerMax
            /*-<>-*/
            {
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    // As with the minimum, this reads Maximum. The setter writes Maximum and
                    // then passes OnCctValueInnerMaxChanged to Threading.ExecuteAction.
                    return sldCctValue.Maximum;
                }

                // Mirrors CctValueInnerMin: the limit is written directly, then the max-changed
                // handler is passed on.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    // The new Maximum is in place before OnCctValueInnerMaxChanged is handed to
                    // Threading.ExecuteAction.
                    sldCctValue.Maximum = value;
                    Threading.ExecuteAction( OnCctValueInnerMaxChanged,
                    this );
                }
            }

            /// <summary>
            /// Gets or sets WarmEfficacy value. 
            /// </summary>
            public int WarmEfficacyValue
            /*-<>-*/
            {
                // Reads the warm efficacy slider's current Value directly after the disposal
                // check.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return sldWarmEfficacy.Value;
                }

                // Follows the CctValue setter: an outer check, then an action that checks again
                // and assigns Value.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    Threading.ExecuteAction( () =>
                    /*-<>-*/
                    {
                        EnsureNotDisposed();
                        sldWarmEfficacy.Value = value;
                    },
                    this );
                }
            }

            /// <summary>
            /// Gets or sets the enumeration to display the status.
            /// </summary>
            public BorderStatus WarmEfficacyValueStatus
            /*-<>-*/
            {
                // Returns the border status stored on the warm efficacy slider.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return sldWarmEfficacy.WidgetStatus;
                }
                // Status writes go through Threading.ExecuteAction, like the value writes.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    Threading.ExecuteAction( () =>
                    /*-<>-*/
                    {
                        EnsureNotDisposed();
                        sldWarmEfficacy.WidgetStatus = value;
                    },
                    this );
                }
            }

            /// <summary>
            /// Gets or sets the status message to be displayed AII on a Tooltip.
            /// </summary>
            public string WarmEfficacyValueStatusMessage
            /*-<>-*/
            {
                // The tooltip text comes from _sliderWarmEfficacyStatusDecorator, not from the
                // slider.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return _sliderWarmEfficacyStatusDecorator.StatusMessage;
                }
                // The message is assigned inside an action that repeats the disposal check.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    Threading.ExecuteAction( () =>
                    /*-<>-*/
                    {
                        EnsureNotDisposed();
                        _sliderWarmEfficacyStatusDecorator.StatusMessage = value;
                    },
                    this );
                }
            }

            /// <summary>
            /// Gets or sets the minumum value of the WarmEfficacy.
            /// </summary>
            public int MinimumWarmEfficacyValue
            /*-<>-*/
            {
                // Reads the warm efficacy slider's lower limit.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return sldWarmEfficacy.Minimum;
                }

                // Unlike the CCT range, this writes Minimum on the calling thread with no
                // Threading.ExecuteAction call and no change handler afterwards.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    sldWarmEfficacy.Minimum = value;
                }
            }

            /// <summary>
            /// Gets or sets the maximum value of the WarmEfficacyslider.
            /// </summary>
            public int MaximumWarmEfficacyValue
            /*-<>-*/
            {
                // Reads the warm efficacy slider's upper limit.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return sldWarmEfficacy.Maximum;
                }

                // Like the warm minimum, this is a direct write of Maximum with no follow-up
                // action.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    sldWarmEfficacy.Maximum = value;
                }
            }

            /// <summary>
            /// Gets or sets ColdEfficacy value. 
            /// </summary>
            public int ColdEfficacyValue
            /*-<>-*/
            {
                // Reads the cold efficacy slider's current Value directly after the disposal
                // check.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return sldColdEfficacy.Value;
                }

                // Uses the same two-check action pattern as the other value setters, here on
                // sldColdEfficacy.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    Threading.ExecuteAction( () =>
                    /*-<>-*/
                    {
                        EnsureNotDisposed();
                        sldColdEfficacy.Value = value;
                    },
                    this );
                }
            }

            /// <summary>
            /// Gets or sets the enumeration to display the status.
            /// </summary>
            public BorderStatus ColdEfficacyValueStatus
            /*-<>-*/
            {
                // Returns the WidgetStatus stored on the cold efficacy slider.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return sldColdEfficacy.WidgetStatus;
                }
                // The assignment runs inside an action passed to Threading.ExecuteAction with this
                // control.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    Threading.ExecuteAction( () =>
                    /*-<>-*/
                    {
                        EnsureNotDisposed();
                        sldColdEfficacy.WidgetStatus = value;
                    },
                    this );
                }
            }

            /// <summary>
            /// Gets or sets the status message to be displayed AII on a Tooltip.
            /// </summary>
            public string ColdEfficacyValueStatusMessage
            /*-<>-*/
            {
                // Reads the message from _sliderColdEfficacyStatusDecorator, kept apart from the
                // slider's border status.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return _sliderColdEfficacyStatusDecorator.StatusMessage;
                }
                // The new message is written by an action that checks for disposal again before
                // assigning.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    Threading.ExecuteAction( () =>
                    /*-<>-*/
                    {
                        EnsureNotDisposed();
                        _sliderColdEfficacyStatusDecorator.StatusMessage = value;
                    },
                    this );
                }
            }


            /// <summary>
            /// Gets or sets the minumum value of the ColdEfficacy.
            /// </summary>
            public int MinimumColdEfficacyValue
            /*-<>-*/
            {
                // Reads the cold efficacy slider's lower limit.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return sldColdEfficacy.Minimum;
                }

                // A direct write of Minimum, with neither an action nor a change handler, the same
                // as for warm efficacy.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    sldColdEfficacy.Minimum = value;
                }
            }

            /// <summary>
            /// Gets or sets the maximum value of the ColdEfficacyslider.
            /// </summary>
            public int MaximumColdEfficacyValue
            /*-<>-*/
            {
                // Reads the cold efficacy slider's upper limit.
                get
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    return sldColdEfficacy.Maximum;
                }

                // A direct write of Maximum on the calling thread. Nothing else in this class is
                // told that the range changed.
                set
                /*-<>-*/
                {
                    EnsureNotDisposed();
                    sldColdEfficacy.Maximum = value;
                }
            }
        }
    }
}
