/*
 * Holds the state of a partial Windows Forms user control that keeps the same group of settings
 * twice, once as a first set and once as a second set marked by a "2" or "_2" suffix. Most
 * settings have an integer value, a BorderStatus that starts as Disabled, and a status message.
 * Some also have upper, lower or inner bounds. The scenes are sixteen bytes and the groups are
 * sixteen flags, and each of these groups shares one status and message. Two change events use
 * lock-free add/remove accessors. The other change handlers are kept as plain delegate fields.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Utility;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikDali102DCControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 0xFF is a byte with all eight bits set, which is 255, the largest value a byte can hold.
        /// </summary>
        private const byte MASK = 0xFF;
        /// <summary>
        /// Every decorator is readonly, so it can only be assigned in a constructor or field
        /// initializer, and the reference stays fixed for the life of the control. There is one
        /// decorator for each setting.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel;
        private readonly ZentevikStatusDecorator _decoratorSystemFailureLevel;
        private readonly ZentevikStatusDecorator _decoratorMinLevel;
        private readonly ZentevikStatusDecorator _decoratorMaxLevel;
        private readonly ZentevikStatusDecorator _decoratorFadeTime;
        private readonly ZentevikStatusDecorator _decoratorFadeRate;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeBase;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeMultiplier;
        private readonly ZentevikStatusDecorator _decoratorOperatingMode;
        private readonly ZentevikStatusDecorator _decoratorShortAddress;
        private readonly ZentevikStatusDecorator _decoratorScenes;
        private readonly ZentevikStatusDecorator _decoratorGearGroups;

        //
        // Second control variables
        //

        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel_2;
        /// <summary>
        /// Second-set decorators match the first set one for one. A new setting added to one set
        /// needs a matching field here to keep the two sets parallel.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorSystemFailureLevel_2;
        private readonly ZentevikStatusDecorator _decoratorMinLevel_2;
        private readonly ZentevikStatusDecorator _decoratorMaxLevel_2;
        private readonly ZentevikStatusDecorator _decoratorFadeTime_2;
        private readonly ZentevikStatusDecorator _decoratorFadeRate_2;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeBase_2;
        private readonly ZentevikStatusDecorator _decoratorExtendedFadeTimeMultiplier_2;
        private readonly ZentevikStatusDecorator _decoratorOperatingMode_2;
        private readonly ZentevikStatusDecorator _decoratorShortAddress_2;
        private readonly ZentevikStatusDecorator _decoratorScenes_2;
        private readonly ZentevikStatusDecorator _decoratorGearGroups_2;

        /// <summary>
        /// This is a plain bool, so it is false until something assigns it.
        /// </summary>
        private bool _configuringAllowed;

        /// <summary>
        /// This also starts as false, like any bool field without an initializer.
        /// </summary>
        private bool _holdEvents;
        /// <summary>
        /// The value, maximum and minimum are ints with no initializer, so all three start at 0
        /// until they are assigned. A range check run before that would see a 0 to 0 range.
        /// </summary>
        private int _powerOnLevel;
        private int _powerOnLevelMax;
        private int _powerOnLevelMin;
        /// <summary>
        /// Every status field starts as Disabled. Every message field starts as null, not an empty
        /// string, so code that reads a message must handle null.
        /// </summary>
        private BorderStatus _powerOnLevelStatus = BorderStatus.Disabled;
        private string _powerOnLevelStatusMessage;

        /// <summary>
        /// The second set repeats the first set's fields with a "2" suffix. Changing a field type
        /// or default in one set without the other makes the two sets behave differently.
        /// </summary>
        private int _powerOnLevel2;
        private int _powerOnLevelMax2;
        private int _powerOnLevelMin2;
        private BorderStatus _powerOnLevelStatus2 = BorderStatus.Disabled;
        private string _powerOnLevelStatusMessage2;
        private int _systemFailureLevel;
        private int _systemFailureLevelMax;
        private int _systemFailureLevelMin;
        private BorderStatus _systemFailureLevelStatus = BorderStatus.Disabled;
        private string _systemFailureLevelStatusMessage;
        private int _systemFailureLevel2;
        private int _systemFailureLevelMax2;
        private int _systemFailureLevelMin2;
        private BorderStatus _systemFailureLevelStatus2 = BorderStatus.Disabled;
        private string _systemFailureLevelStatusMessage2;
        private int _maxLevel;
        private int _maxLevelMax;
        private int _maxLevelMin;
        /// <summary>
        /// Only the max level carries this extra inner bound beside its own Max and Min. Its
        /// counterpart is the inner maximum on the min level, so the two levels each have three
        /// bounds.
        /// </summary>
        private int _maxLevelminInner;
        private BorderStatus _maxLevelStatus = BorderStatus.Disabled;
        private string _maxLevelStatusMessage;
        private int _maxLevel2;
        private int _maxLevelMax2;
        private int _maxLevelMin2;
        private int _maxLevelminInner2;
        private BorderStatus _maxLevelStatus2 = BorderStatus.Disabled;
        private string _maxLevelStatusMessage2;
        private int _minLevel;
        private int _minLevelMax;
        /// <summary>
        /// This is the min level's extra inner bound, paired with the inner minimum kept for the
        /// max level.
        /// </summary>
        private int _minLevelMaxInner;
        private int _minLevelMin;
        private BorderStatus _minLevelStatus = BorderStatus.Disabled;
        private string _minLevelStatusMessage;
        private int _minLevel2;
        private int _minLevelMax2;
        private int _minLevelMaxInner2;
        private int _minLevelMin2;
        private BorderStatus _minLevelStatus2 = BorderStatus.Disabled;
        private string _minLevelStatusMessage2;
        private int _operatingMode;
        /// <summary>
        /// The operating mode's maximum is a decimal while its value is an int, and there is no
        /// minimum field. Comparing the two converts the int to decimal.
        /// </summary>
        private decimal _operatingModeMax;
        private BorderStatus _operatingModeStatus = BorderStatus.Disabled;
        private string _operatingModeStatusMessage;
        private int _operatingMode2;
        private decimal _operatingModeMax2;
        private BorderStatus _operatingModeStatus2 = BorderStatus.Disabled;
        private string _operatingModeStatusMessage2;
        private int _shortAddress;
        /// <summary>
        /// The short address follows the same pattern: an int value, a decimal maximum and no
        /// minimum.
        /// </summary>
        private decimal _shortAddressMax;
        private BorderStatus _shortAddressStatus = BorderStatus.Disabled;
        private string _shortAddressStatusMessage;
        private int _shortAddress2;
        private decimal _shortAddressMax2;
        private BorderStatus _shortAddressStatus2 = BorderStatus.Disabled;
        private string _shortAddressStatusMessage2;
        /// <summary>
        /// The fade rate, fade time and both extended fade fields keep no bounds, only a value, a
        /// status and a message.
        /// </summary>
        private int _fadeRate;
        private BorderStatus _fadeRateStatus = BorderStatus.Disabled;
        private string _fadeRateStatusMessage;
        private int _fadeRate2;
        private BorderStatus _fadeRateStatus2 = BorderStatus.Disabled;
        private string _fadeRateStatusMessage2;
        private int _fadeTime;
        private BorderStatus _fadeTimeStatus = BorderStatus.Disabled;
        private string _fadeTimeStatusMessage;
        private int _fadeTime2;
        private BorderStatus _fadeTimeStatus2 = BorderStatus.Disabled;
        private string _fadeTimeStatusMessage2;
        private int _extendedFadeTimeBase;
        private BorderStatus _extendedFadeTimeBaseStatus = BorderStatus.Disabled;
        private string _extendedFadeTimeBaseStatusMessage;
        private int _extendedFadeTimeBase2;
        private BorderStatus _extendedFadeTimeBaseStatus2 = BorderStatus.Disabled;
        private string _extendedFadeTimeBaseStatusMessage2;
        private int _extendedFadeTimeMultiplier;
        private BorderStatus _extendedFadeTimeMultiplierStatus = BorderStatus.Disabled;
        private string _extendedFadeTimeMultiplierStatusMessage;
        private int _extendedFadeTimeMultiplier2;
        private BorderStatus _extendedFadeTimeMultiplierStatus2 = BorderStatus.Disabled;
        private string _extendedFadeTimeMultiplierStatusMessage2;
        /// <summary>
        /// One status and one message cover all sixteen scene bytes below, so a single state
        /// applies to the whole scene block.
        /// </summary>
        private BorderStatus _sceneStatus = BorderStatus.Disabled;
        private string _sceneStatusMessage;
        /// <summary>
        /// The scenes are sixteen separate byte fields, not an array. Each one can hold 0 to 255,
        /// and any operation across all scenes must name each field in turn.
        /// </summary>
        private byte _scene0;
        private byte _scene1;
        private byte _scene2;
        private byte _scene3;
        private byte _scene4;
        private byte _scene5;
        private byte _scene6;
        private byte _scene7;
        private byte _scene8;
        private byte _scene9;
        private byte _scene10;
        private byte _scene11;
        private byte _scene12;
        private byte _scene13;
        private byte _scene14;
        private byte _scene15;
        /// <summary>
        /// The second scene block has the same layout: one status and message, then sixteen bytes
        /// with the "_2" suffix.
        /// </summary>
        private BorderStatus _sceneStatus2 = BorderStatus.Disabled;
        private string _sceneStatusMessage2;
        private byte _scene0_2;
        private byte _scene1_2;
        private byte _scene2_2;
        private byte _scene3_2;
        private byte _scene4_2;
        private byte _scene5_2;
        private byte _scene6_2;
        private byte _scene7_2;
        private byte _scene8_2;
        private byte _scene9_2;
        private byte _scene10_2;
        private byte _scene11_2;
        private byte _scene12_2;
        private byte _scene13_2;
        private byte _scene14_2;
        private byte _scene15_2;
        /// <summary>
        /// The groups are sixteen bools under one shared status and message, laid out like the
        /// scene block.
        /// </summary>
        private BorderStatus _groupStatus = BorderStatus.Disabled;
        private string _groupStatusMessage;
        private bool _group0;
        private bool _group1;
        private bool _group2;
        private bool _group3;
        private bool _group4;
        private bool _group5;
        private bool _group6;
        private bool _group7;
        private bool _group8;
        private bool _group9;
        private bool _group10;
        private bool _group11;
        private bool _group12;
        private bool _group13;
        private bool _group14;
        private bool _group15;
        /// <summary>
        /// The second group block has its own status and message, separate from the first set's
        /// groups.
        /// </summary>
        private BorderStatus _groupStatus2 = BorderStatus.Disabled;
        private string _groupStatusMessage2;
        private bool _group0_2;
        private bool _group1_2;
        private bool _group2_2;
        private bool _group3_2;
        private bool _group4_2;
        private bool _group5_2;
        private bool _group6_2;
        private bool _group7_2;
        private bool _group8_2;
        private bool _group9_2;
        private bool _group10_2;
        private bool _group11_2;
        private bool _group12_2;
        private bool _group13_2;
        private bool _group14_2;
        private bool _group15_2;
        /// <summary>
        /// This is the backing delegate for ChangedPowerOnLevel. It is null while there are no
        /// subscribers, so raising it needs a null check.
        /// </summary>
        private EventHandler _changedPowerOnLevel;
        /// <summary>
        /// The add and remove accessors are written out by hand instead of using a field-like
        /// event. Each one updates the backing field with a compare-and-swap loop rather than a
        /// lock.
        /// </summary>
        public event EventHandler ChangedPowerOnLevel
        {
            add
            {
                // This takes a snapshot of the current delegate, which the loop compares against
                // when it tries to store the new value.
                EventHandler eventHandler = this._changedPowerOnLevel;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    // Delegates are immutable, so Delegate.Combine builds a new delegate and
                    // leaves the snapshot unchanged. Combining with a null snapshot gives just the
                    // new handler.
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    // CompareExchange stores value2 only if the field still holds the snapshot,
                    // and it returns whatever the field held. For example, thread A reads H1, then
                    // thread B stores H1+X. A's exchange then finds H1+X, not H1, and returns
                    // H1+X. The loop repeats and combines onto H1+X, so B's handler X is not lost.
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedPowerOnLevel, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler = this._changedPowerOnLevel;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    // Delegate.Remove takes out the last matching occurrence of the handler. If
                    // the handler is absent it returns the same delegate, and the loop ends on the
                    // first pass. Removing the only subscriber leaves null.
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedPowerOnLevel, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }
        /// <summary>
        /// The system failure level event uses the same compare-and-swap add/remove pattern, with
        /// its own backing field.
        /// </summary>
        private EventHandler _changedSystemFailureLevel;
        public event EventHandler ChangedSystemFailureLevel
        {
            add
            {
                EventHandler eventHandler = this._changedSystemFailureLevel;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedSystemFailureLevel, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler = this._changedSystemFailureLevel;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._changedSystemFailureLevel, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }
        /// <summary>
        /// The remaining handler fields are plain delegates with no accessors here. They are read
        /// and written directly, without the compare-and-swap protection used above.
        /// </summary>
        private EventHandler _changedMinLevel;
        private EventHandler _changedMaxLevel;
        private EventHandler _changedFadeTime;
        private EventHandler _changedFadeRate;
        private EventHandler _changedExtendedFadeTimeBase;
        private EventHandler _changedExtendedFadeTimeMultiplier;
        private EventHandler _changedOperatingMode;
        private EventHandler _changedShortAddress;
        /// <summary>
        /// The scene and group handlers are EventHandler&lt;PropertyEventArgs&gt; rather than plain
        /// EventHandler, so their arguments have the PropertyEventArgs type instead of EventArgs.
        /// </summary>
        private EventHandler<PropertyEventArgs> _changedScenes;
        private EventHandler<PropertyEventArgs> _changedGearGroups;
        private EventHandler _changedPowerOnLevel2;
        private EventHandler _changedSystemFailureLevel2;
        private EventHandler _changedMinLevel2;
        private EventHandler _changedMaxLevel2;
        private EventHandler _changedFadeTime2;
        private EventHandler _changedFadeRate2;
        private EventHandler _changedExtendedFadeTimeBase2;
        private EventHandler _changedExtendedFadeTimeMultiplier2;
        private EventHandler _changedOperatingMode2;
        private EventHandler _changedShortAddress2;
        /// <summary>
        /// The second-set scene and group handlers break the naming pattern of the other fields,
        /// but they have the same delegate type as their first-set counterparts.
        /// </summary>
        private EventHandler<PropertyEventArgs> scenes2Handler;
        private EventHandler<PropertyEventArgs> gearGroups2Handler;
    }
}
