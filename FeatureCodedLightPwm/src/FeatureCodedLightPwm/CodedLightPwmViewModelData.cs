/*
 * Holds the coded light PWM settings as a view model: twelve ushort parameters (ten duty-cycle
 * steps, a calibrated LED current and a reference voltage) and ten offset containers, all kept in
 * the base class's Parameters dictionary under FeatureSet.CodedLightPwm keys. The public
 * constructor builds that dictionary and then fills ranges and defaults. The private copy
 * constructor builds the same dictionary and takes its values from another instance, which is how
 * Clone works. The typed properties only look entries up and cast them, so they are usable only
 * after InitializeParameterDictionary has run. Each offset container gets its rows from
 * GetOffsetParams, which derives them from two per-percent defaults.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using Utility;

namespace FeatureCodedLightPwm
{
    /// <summary>
    /// Adds no fields of its own; every setting lives in the inherited Parameters dictionary, so
    /// copying, comparing and cloning all go through that dictionary.
    /// </summary>
    public class CodedLightPwmViewModelData : FeatureViewModel
    {
        /// <summary>
        /// The order matters: HasEnabled is decided first, then the dictionary is built, then
        /// SetValues writes into the entries it creates. SetValues before
        /// InitializeParameterDictionary would fail on the first property lookup.
        /// </summary>
        public CodedLightPwmViewModelData(string featureId, string readableName,
            int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // We added Enable/Disable functionality to the device code after
            // deployment, hence we need to set default value accordingly
            HasEnabled = SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_ENABLE_DISABLE;
            // Sealed, so this virtual call from the constructor cannot reach an override in a
            // further subclass.
            InitializeParameterDictionary();
            SetValues();
        }

        /// <summary>
        /// Used only by Clone; it builds a fresh dictionary of the right shape and does not call
        /// SetValues, so every value comes from the copied model rather than from defaults.
        /// </summary>
        private CodedLightPwmViewModelData(CodedLightPwmViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion,
                model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            // Calls base.Copy directly rather than the override below, which skips the type check
            // (the source is already typed) and the change notification on an object that is still
            // being constructed.
            base.Copy(model);
        }

        /// <summary>
        /// Each duty-cycle property below looks up its key and casts the entry; a key not added by
        /// InitializeParameterDictionary throws KeyNotFoundException, and a changed entry type
        /// throws InvalidCastException.
        /// </summary>
        public Parameter<ushort> DutyCycle10Percent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.DutyCycle10Percent]; }
        }

        public Parameter<ushort> DutyCycle20Percent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.DutyCycle20Percent]; }
        }

        public Parameter<ushort> DutyCycle30Percent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.DutyCycle30Percent]; }
        }

        public Parameter<ushort> DutyCycle40Percent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.DutyCycle40Percent]; }
        }

        public Parameter<ushort> DutyCycle50Percent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.DutyCycle50Percent]; }
        }

        public Parameter<ushort> DutyCycle60Percent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.DutyCycle60Percent]; }
        }

        public Parameter<ushort> DutyCycle70Percent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.DutyCycle70Percent]; }
        }

        public Parameter<ushort> DutyCycle80Percent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.DutyCycle80Percent]; }
        }

        public Parameter<ushort> DutyCycle90Percent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.DutyCycle90Percent]; }
        }

        public Parameter<ushort> DutyCycle100Percent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.DutyCycle100Percent]; }
        }

        /// <summary>
        /// Unlike the duty cycles, this parameter gets no feature default in SetValues; its
        /// starting value is SoftUpdate.NO_VALUES.
        /// </summary>
        public Parameter<ushort> CalibratedLedCurrent
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.CalibratedLedCurrent]; }
        }

        /// <summary>
        /// Gets its own upper bound, CODED_LIGHT_PWM_REFERENCE_VOLTAGE_MAX, instead of the shared
        /// duty-cycle maximum.
        /// </summary>
        public Parameter<ushort> ReferenceVoltage
        {
            get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightPwm.ReferenceVoltage]; }
        }

        /// <summary>
        /// Each offset property returns a container whose rows are the ones GetOffsetParams built
        /// for that percentage in SetValues, or copied rows after Copy or Clone.
        /// </summary>
        public ContainerParameter<Offset> Offset10Percent
        {
            get { return (ContainerParameter<Offset>)Parameters[FeatureSet.CodedLightPwm.PwmOffsets10Percent]; }
        }

        public ContainerParameter<Offset> Offset20Percent
        {
            get { return (ContainerParameter<Offset>)Parameters[FeatureSet.CodedLightPwm.PwmOffsets20Percent]; }
        }

        public ContainerParameter<Offset> Offset30Percent
        {
            get { return (ContainerParameter<Offset>)Parameters[FeatureSet.CodedLightPwm.PwmOffsets30Percent]; }
        }

        public ContainerParameter<Offset> Offset40Percent
        {
            get { return (ContainerParameter<Offset>)Parameters[FeatureSet.CodedLightPwm.PwmOffsets40Percent]; }
        }

        public ContainerParameter<Offset> Offset50Percent
        {
            get { return (ContainerParameter<Offset>)Parameters[FeatureSet.CodedLightPwm.PwmOffsets50Percent]; }
        }

        public ContainerParameter<Offset> Offset60Percent
        {
            get { return (ContainerParameter<Offset>)Parameters[FeatureSet.CodedLightPwm.PwmOffsets60Percent]; }
        }

        public ContainerParameter<Offset> Offset70Percent
        {
            get { return (ContainerParameter<Offset>)Parameters[FeatureSet.CodedLightPwm.PwmOffsets70Percent]; }
        }

        public ContainerParameter<Offset> Offset80Percent
        {
            get { return (ContainerParameter<Offset>)Parameters[FeatureSet.CodedLightPwm.PwmOffsets80Percent]; }
        }

        public ContainerParameter<Offset> Offset90Percent
        {
            get { return (ContainerParameter<Offset>)Parameters[FeatureSet.CodedLightPwm.PwmOffsets90Percent]; }
        }

        public ContainerParameter<Offset> Offset100Percent
        {
            get { return (ContainerParameter<Offset>)Parameters[FeatureSet.CodedLightPwm.PwmOffsets100Percent]; }
        }

        /// <summary>
        /// Returns a separate instance with its own dictionary, built through the private copy
        /// constructor.
        /// </summary>
        public override object Clone()
        {
            return new CodedLightPwmViewModelData(this);
        }

        /// <summary>
        /// Returns false when other is null or another view model type, because the as cast gives
        /// null; otherwise the comparison of enable state and configuration is left to
        /// EqualsWithParams with the same flags.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other,
            bool compareEnable, bool compareConfiguration)
        {
            var otherData = other as CodedLightPwmViewModelData;
            return otherData != null && EqualsWithParams(otherData, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Accepts only this exact view model type; after copying it always raises the changed
        /// event with false, even if no value differed.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var other = model as CodedLightPwmViewModelData;
            // A null model also lands here, since the as cast yields null, so Copy(null) throws
            // ArgumentException rather than NullReferenceException.
            if (other == null)
            {
                throw new ArgumentException("Incorrect model type in Copy().");
            }
            else
            {
                base.Copy(model);
            }

            // Runs only on the success path; the throw above leaves the object unchanged and
            // raises no event.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Builds 22 entries: the twelve ushort parameters share the same three version-based
        /// flags, and the ten offset containers take only a key and a label. The labels do not
        /// follow the percent order for the 100% entries (the duty cycle uses LocalizedText03 and
        /// the offset LocalizedText14, while 10% to 90% run 04 to 12 and 15 to 23), so keep the
        /// label on each entry rather than deriving it.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Replaces the whole dictionary, so any parameter objects held from before this call
            // are no longer the ones the properties return.
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    FeatureSet.CodedLightPwm.DutyCycle10Percent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.DutyCycle10Percent, Strings.LocalizedText04,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.DutyCycle20Percent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.DutyCycle20Percent, Strings.LocalizedText05,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.DutyCycle30Percent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.DutyCycle30Percent, Strings.LocalizedText06,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.DutyCycle40Percent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.DutyCycle40Percent, Strings.LocalizedText07,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.DutyCycle50Percent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.DutyCycle50Percent, Strings.LocalizedText08,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.DutyCycle60Percent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.DutyCycle60Percent, Strings.LocalizedText09,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.DutyCycle70Percent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.DutyCycle70Percent, Strings.LocalizedText10,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.DutyCycle80Percent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.DutyCycle80Percent, Strings.LocalizedText11,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.DutyCycle90Percent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.DutyCycle90Percent, Strings.LocalizedText12,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.DutyCycle100Percent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.DutyCycle100Percent, Strings.LocalizedText03,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.CalibratedLedCurrent,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.CalibratedLedCurrent, Strings.LocalizedText01,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.ReferenceVoltage,
                    new Parameter<ushort>(FeatureSet.CodedLightPwm.ReferenceVoltage, Strings.LocalizedText30,
                        SoftUpdate.ConfigVersion >= SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE,
                        SoftUpdate.NO_VALUES_OPTIMIZATION, SoftUpdate.ConfigVersion > SoftUpdate.CODED_LIGHT_PWM_DEFAULT_VALUES)
                },
                {
                    FeatureSet.CodedLightPwm.PwmOffsets10Percent,
                    new ContainerParameter<Offset>(FeatureSet.CodedLightPwm.PwmOffsets10Percent, Strings.LocalizedText15)
                },
                {
                    FeatureSet.CodedLightPwm.PwmOffsets20Percent,
                    new ContainerParameter<Offset>(FeatureSet.CodedLightPwm.PwmOffsets20Percent, Strings.LocalizedText16)
                },
                {
                    FeatureSet.CodedLightPwm.PwmOffsets30Percent,
                    new ContainerParameter<Offset>(FeatureSet.CodedLightPwm.PwmOffsets30Percent, Strings.LocalizedText17)
                },
                {
                    FeatureSet.CodedLightPwm.PwmOffsets40Percent,
                    new ContainerParameter<Offset>(FeatureSet.CodedLightPwm.PwmOffsets40Percent, Strings.LocalizedText18)
                },
                {
                    FeatureSet.CodedLightPwm.PwmOffsets50Percent,
                    new ContainerParameter<Offset>(FeatureSet.CodedLightPwm.PwmOffsets50Percent, Strings.LocalizedText19)
                },
                {
                    FeatureSet.CodedLightPwm.PwmOffsets60Percent,
                    new ContainerParameter<Offset>(FeatureSet.CodedLightPwm.PwmOffsets60Percent, Strings.LocalizedText20)
                },
                {
                    FeatureSet.CodedLightPwm.PwmOffsets70Percent,
                    new ContainerParameter<Offset>(FeatureSet.CodedLightPwm.PwmOffsets70Percent, Strings.LocalizedText21)
                },
                {
                    FeatureSet.CodedLightPwm.PwmOffsets80Percent,
                    new ContainerParameter<Offset>(FeatureSet.CodedLightPwm.PwmOffsets80Percent, Strings.LocalizedText22)
                },
                {
                    FeatureSet.CodedLightPwm.PwmOffsets90Percent,
                    new ContainerParameter<Offset>(FeatureSet.CodedLightPwm.PwmOffsets90Percent, Strings.LocalizedText23)
                },
                {
                    FeatureSet.CodedLightPwm.PwmOffsets100Percent,
                    new ContainerParameter<Offset>(FeatureSet.CodedLightPwm.PwmOffsets100Percent, Strings.LocalizedText14)
                }
            };
        }
        /// <summary>
        /// Called only from the public constructor; it sets each ushort parameter's range and
        /// default, then replaces each offset container's rows with the pattern built from that
        /// percentage's two defaults.
        /// </summary>
        private void SetValues()
        {
            // All ten duty cycles share the same lower bound, NO_VALUES, and upper bound,
            // CODED_LIGHT_PWM_DUTY_CYCLE_MAX, and differ only in their FeatureSet default.
            DutyCycle10Percent.Min = SoftUpdate.NO_VALUES;
            DutyCycle10Percent.Max = SoftUpdate.CODED_LIGHT_PWM_DUTY_CYCLE_MAX;
            DutyCycle10Percent.Value = FeatureSet.CodedLightPwm.DutyCycle10Percent_Dv;
            DutyCycle20Percent.Min = SoftUpdate.NO_VALUES;
            DutyCycle20Percent.Max = SoftUpdate.CODED_LIGHT_PWM_DUTY_CYCLE_MAX;
            DutyCycle20Percent.Value = FeatureSet.CodedLightPwm.DutyCycle20Percent_Dv;
            DutyCycle30Percent.Min = SoftUpdate.NO_VALUES;
            DutyCycle30Percent.Max = SoftUpdate.CODED_LIGHT_PWM_DUTY_CYCLE_MAX;
            DutyCycle30Percent.Value = FeatureSet.CodedLightPwm.DutyCycle30Percent_Dv;
            DutyCycle40Percent.Min = SoftUpdate.NO_VALUES;
            DutyCycle40Percent.Max = SoftUpdate.CODED_LIGHT_PWM_DUTY_CYCLE_MAX;
            DutyCycle40Percent.Value = FeatureSet.CodedLightPwm.DutyCycle40Percent_Dv;
            DutyCycle50Percent.Min = SoftUpdate.NO_VALUES;
            DutyCycle50Percent.Max = SoftUpdate.CODED_LIGHT_PWM_DUTY_CYCLE_MAX;
            DutyCycle50Percent.Value = FeatureSet.CodedLightPwm.DutyCycle50Percent_Dv;
            DutyCycle60Percent.Min = SoftUpdate.NO_VALUES;
            DutyCycle60Percent.Max = SoftUpdate.CODED_LIGHT_PWM_DUTY_CYCLE_MAX;
            DutyCycle60Percent.Value = FeatureSet.CodedLightPwm.DutyCycle60Percent_Dv;
            DutyCycle70Percent.Min = SoftUpdate.NO_VALUES;
            DutyCycle70Percent.Max = SoftUpdate.CODED_LIGHT_PWM_DUTY_CYCLE_MAX;
            DutyCycle70Percent.Value = FeatureSet.CodedLightPwm.DutyCycle70Percent_Dv;
            DutyCycle80Percent.Min = SoftUpdate.NO_VALUES;
            DutyCycle80Percent.Max = SoftUpdate.CODED_LIGHT_PWM_DUTY_CYCLE_MAX;
            DutyCycle80Percent.Value = FeatureSet.CodedLightPwm.DutyCycle80Percent_Dv;
            DutyCycle90Percent.Min = SoftUpdate.NO_VALUES;
            DutyCycle90Percent.Max = SoftUpdate.CODED_LIGHT_PWM_DUTY_CYCLE_MAX;
            DutyCycle90Percent.Value = FeatureSet.CodedLightPwm.DutyCycle90Percent_Dv;
            DutyCycle100Percent.Min = SoftUpdate.NO_VALUES;
            DutyCycle100Percent.Max = SoftUpdate.CODED_LIGHT_PWM_DUTY_CYCLE_MAX;
            DutyCycle100Percent.Value = FeatureSet.CodedLightPwm.DutyCycle100Percent_Dv;
            CalibratedLedCurrent.Min = SoftUpdate.NO_VALUES;
            CalibratedLedCurrent.Max = SoftUpdate.CODED_LIGHT_PWM_LED_CURRENT_MAX;
            // Starts at the range minimum, NO_VALUES, because no FeatureSet default is used for
            // this value.
            CalibratedLedCurrent.Value = SoftUpdate.NO_VALUES;
            ReferenceVoltage.Min = SoftUpdate.NO_VALUES;
            ReferenceVoltage.Max = SoftUpdate.CODED_LIGHT_PWM_REFERENCE_VOLTAGE_MAX;
            ReferenceVoltage.Value = FeatureSet.CodedLightPwm.ReferenceVoltage_Dv;
            // The _Dv_0P1_0 default goes to toOne and the _Dv_H1_H1 default to toH, and toZero
            // keeps its default of 1. Only the Parameters list of the built container is kept; its
            // empty key and label are dropped, so the dictionary entry keeps its own key and
            // label.
            Offset10Percent.Parameters = GetOffsetParams(
                FeatureSet.CodedLightPwm.PwmOffsets10Percent_Dv_0P1_0,
                FeatureSet.CodedLightPwm.PwmOffsets10Percent_Dv_H1_H1).Parameters;
            Offset20Percent.Parameters = GetOffsetParams(
                FeatureSet.CodedLightPwm.PwmOffsets20Percent_Dv_0P1_0,
                FeatureSet.CodedLightPwm.PwmOffsets20Percent_Dv_H1_H1).Parameters;
            Offset30Percent.Parameters = GetOffsetParams(
                FeatureSet.CodedLightPwm.PwmOffsets30Percent_Dv_0P1_0,
                FeatureSet.CodedLightPwm.PwmOffsets30Percent_Dv_H1_H1).Parameters;
            Offset40Percent.Parameters = GetOffsetParams(
                FeatureSet.CodedLightPwm.PwmOffsets40Percent_Dv_0P1_0,
                FeatureSet.CodedLightPwm.PwmOffsets40Percent_Dv_H1_H1).Parameters;
            Offset50Percent.Parameters = GetOffsetParams(
                FeatureSet.CodedLightPwm.PwmOffsets50Percent_Dv_0P1_0,
                FeatureSet.CodedLightPwm.PwmOffsets50Percent_Dv_H1_H1).Parameters;
            Offset60Percent.Parameters = GetOffsetParams(
                FeatureSet.CodedLightPwm.PwmOffsets60Percent_Dv_0P1_0,
                FeatureSet.CodedLightPwm.PwmOffsets60Percent_Dv_H1_H1).Parameters;
            Offset70Percent.Parameters = GetOffsetParams(
                FeatureSet.CodedLightPwm.PwmOffsets70Percent_Dv_0P1_0,
                FeatureSet.CodedLightPwm.PwmOffsets70Percent_Dv_H1_H1).Parameters;
            Offset80Percent.Parameters = GetOffsetParams(
                FeatureSet.CodedLightPwm.PwmOffsets80Percent_Dv_0P1_0,
                FeatureSet.CodedLightPwm.PwmOffsets80Percent_Dv_H1_H1).Parameters;
            Offset90Percent.Parameters = GetOffsetParams(
                FeatureSet.CodedLightPwm.PwmOffsets90Percent_Dv_0P1_0,
                FeatureSet.CodedLightPwm.PwmOffsets90Percent_Dv_H1_H1).Parameters;
            Offset100Percent.Parameters = GetOffsetParams(
                FeatureSet.CodedLightPwm.PwmOffsets100Percent_Dv_0P1_0,
                FeatureSet.CodedLightPwm.PwmOffsets100Percent_Dv_H1_H1).Parameters;
        }

        /// <summary>
        /// Builds SoftUpdate.PwmOffsets.ParametersCount rows, each an Offset with five slots
        /// (MinusOne, MinusH, Zero, PlusH, PlusOne) filled by row index. Worked example with toOne
        /// 10, toH 5 and toZero 1: row 0 is NO, NO, 1, 5, 10; row 1 is NO, NO, 1, NO, 10; row 2 is
        /// -10, -5, 1, 5, 10; row 3 is -10, NO, 1, NO, NO; row 4 is -10, -5, 1, NO, NO, where NO is
        /// SoftUpdate.NO_VALUES.
        /// </summary>
        private ContainerParameter<Offset> GetOffsetParams(short toOne, short toH, 
            short toZero = 1)
        {
            // Empty key and label because this container is only a carrier for the rows; callers
            // read its Parameters list.
            var containerParameter = new ContainerParameter<Offset>("", "");

            // Rows are told apart only by their position in the list, so the loop order and the
            // case numbers below must stay aligned.
            for (var i = 0;
                i < (int)SoftUpdate.PwmOffsets.ParametersCount;
                i++)
            {
                var o = new Offset();

                // Any index past 4 matches no case, so such a row is added with whatever values a
                // new Offset starts with.
                switch (i)
                {
                    // Row 0 fills only the zero and positive side: both minus slots get NO_VALUES,
                    // and PlusH and PlusOne get toH and toOne.
                    case 0:
                        o.MinusOne.Value = SoftUpdate.NO_VALUES;
                        o.MinusH.Value = SoftUpdate.NO_VALUES;
                        o.Zero.Value = toZero;
                        o.PlusH.Value = toH;
                        o.PlusOne.Value = toOne;

                        break;
                    // Row 1 keeps only the whole steps on the positive side: PlusOne gets toOne,
                    // while PlusH and both minus slots get NO_VALUES.
                    case 1:
                        o.MinusOne.Value = SoftUpdate.NO_VALUES;
                        o.MinusH.Value = SoftUpdate.NO_VALUES;
                        o.Zero.Value = toZero;
                        o.PlusH.Value = SoftUpdate.NO_VALUES;
                        o.PlusOne.Value = toOne;

                        break;
                    // Row 2 is the only fully symmetric row: the minus slots mirror the plus slots
                    // by negation, and the cast back to short is needed because negating a short
                    // gives an int. With toOne equal to short.MinValue, -32768 negates to 32768,
                    // which the unchecked cast turns back into -32768.
                    case 2:
                        o.MinusOne.Value = (short)(-toOne);
                        o.MinusH.Value = (short)(-toH);
                        o.Zero.Value = toZero;
                        o.PlusH.Value = toH;
                        o.PlusOne.Value = toOne;

                        break;
                    // Row 3 mirrors row 1 onto the negative side: only MinusOne and Zero carry
                    // values.
                    case 3:
                        o.MinusOne.Value = (short)(-toOne);
                        o.MinusH.Value = SoftUpdate.NO_VALUES;
                        o.Zero.Value = toZero;
                        o.PlusH.Value = SoftUpdate.NO_VALUES;
                        o.PlusOne.Value = SoftUpdate.NO_VALUES;

                        break;
                    // Row 4 mirrors row 0 onto the negative side: MinusOne and MinusH take the
                    // negated steps, and both plus slots get NO_VALUES.
                    case 4:
                        o.MinusOne.Value = (short)(-toOne);
                        o.MinusH.Value = (short)(-toH);
                        o.Zero.Value = toZero;
                        o.PlusH.Value = SoftUpdate.NO_VALUES;
                        o.PlusOne.Value = SoftUpdate.NO_VALUES;

                        break;
                }

                // Rows are appended in index order, which gives each one its position in the list.
                containerParameter.Parameters.Add(o);
            }

            // Returns a new container on every call, so the rows assigned to one percentage are
            // never shared with another.
            return containerParameter;
        }
    }
}
