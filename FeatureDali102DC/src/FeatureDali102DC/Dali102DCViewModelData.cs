/*
 * Holds the editable settings for two parallel parameter sets, keyed with the suffixes _1 and _2,
 * each made of 27 typed parameters: levels, fade settings, address, mode, a 16-bit group mask and
 * sixteen scene values. The public constructor builds the Parameters dictionary, writes the
 * default ranges and values, and attaches the validate and normalize delegates. Clone goes through
 * a private copy constructor that builds a fresh dictionary and then pulls values from the source
 * through the base class. Copy and EqualsViewModelFromDevice accept only this same type. Private
 * helpers read and write single group bits in either group mask.
 */
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using static Utility.FeatureSet;

namespace FeatureDali102DC
{
    public partial class Dali102DCViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Builds a model in its default state. The dictionary is created first, and the defaults
        /// are then written through the per-set properties, so every parameter starts with the
        /// ranges and values listed in SetDefaultValues.
        /// </summary>
        public Dali102DCViewModelData(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Set to false before anything else here; unlike the copy constructor, this path
            // always starts with HasEnabled off.
            HasEnabled = false;
            // Calls a sealed override, so a derived type cannot swap in its own dictionary while
            // this constructor is still running.
            InitializeParameterDictionary();
            SetDefaultValues();
            // Both delegates point at static methods, so every instance shares the same validation
            // and correction logic and holds no per-instance validator state.
            ValidateModelDelegate = Dali102DCModelValidator.Validate;
            CorrectModelDelegate = Dali102DCModelValidator.Normalize;
        }

        /// <summary>
        /// Used only by Clone. It does not call SetDefaultValues, because the values and ranges are
        /// expected to come from the source model through base.Copy.
        /// </summary>
        private Dali102DCViewModelData(Dali102DCViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = Dali102DCModelValidator.Validate;
            CorrectModelDelegate = Dali102DCModelValidator.Normalize;
            // Gives the clone its own Parameter objects, so base.Copy fills new instances instead
            // of sharing the source's dictionary entries.
            InitializeParameterDictionary();
            // Calls base.Copy directly rather than the override. This skips the type check, which
            // the caller already guarantees, and avoids InvokeViewModelChanged firing on an object
            // that is still being constructed.
            base.Copy(model);
        }

        /// <summary>
        /// Returns a separate object with its own Parameters dictionary, built by the private copy
        /// constructor.
        /// </summary>
        public override object Clone()
        {
            return new Dali102DCViewModelData(this);
        }

        /// <summary>
        /// Copies state from another model of exactly this type. If the type check fails, it throws
        /// before anything is changed, so the current values stay intact.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // The 'as' cast yields null both for a null argument and for any other
            // FeatureViewModel subtype, so the one null check below rejects both cases.
            var data = model as Dali102DCViewModelData;
            if (data == null)
            {
                throw new ArgumentException("Parameter is not the correct type");
            }

            // Copying is left entirely to the base class; this override only adds the type guard
            // before it and the change notification after it.
            base.Copy(model);

            // Raised only after base.Copy has returned, so listeners see the model after all
            // copied values are in place.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Reports false for null or for a model of another type, and does not throw. For a
        /// matching type, the comparison and the meaning of both flags are left to
        /// EqualsWithParams.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            var model = other as Dali102DCViewModelData;
            // The ternary short-circuits, so EqualsWithParams is never called with a null model.
            return (model == null) ? false : EqualsWithParams(model, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Replaces Parameters with a new dictionary of 54 entries, 27 per set. Apart from the key
        /// and the label, every entry is built with the same arguments (true, the table value at
        /// index 34, false). GearGroups is a Parameter&lt;ushort&gt; so it can hold 16 group bits;
        /// every other entry is a Parameter&lt;byte&gt;.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            // The collection initializer calls Add for each entry, so two Dali102DC keys with the
            // same string would throw ArgumentException at construction time. Both sets reuse the
            // same label strings and differ only in their keys. Each key is passed both as the
            // dictionary key and as the parameter's first argument, and the two must stay
            // identical.
            Parameters = new Dictionary<string, Parameter>
            {
                //Dali102DC1
                {
                    Dali102DC.PowerOnLevel_1,
                        new Parameter<byte>(Dali102DC.PowerOnLevel_1, Strings.LocalizedText13, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.SystemFailureLevel_1,
                        new Parameter<byte>(Dali102DC.SystemFailureLevel_1, Strings.LocalizedText31, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.MinLevel_1,
                        new Parameter<byte>(Dali102DC.MinLevel_1, Strings.LocalizedText10, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.MaxLevel_1,
                        new Parameter<byte>(Dali102DC.MaxLevel_1, Strings.LocalizedText08, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.FadeRate_1,
                        new Parameter<byte>(Dali102DC.FadeRate_1, Strings.LocalizedText03, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.FadeTime_1,
                        new Parameter<byte>(Dali102DC.FadeTime_1, Strings.LocalizedText04, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.ExtendedFadeTimeBase_1,
                        new Parameter<byte>(Dali102DC.ExtendedFadeTimeBase_1, Strings.LocalizedText01, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.ExtendedFadeTimeMultiplier_1,
                        new Parameter<byte>(Dali102DC.ExtendedFadeTimeMultiplier_1, Strings.LocalizedText02, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.ShortAddress_1,
                        new Parameter<byte>(Dali102DC.ShortAddress_1, Strings.LocalizedText30, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.OperatingMode_1,
                        new Parameter<byte>(Dali102DC.OperatingMode_1, Strings.LocalizedText12, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.GearGroups_1,
                        new Parameter<ushort>(Dali102DC.GearGroups_1, Strings.LocalizedText05, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene0_1,
                        new Parameter<byte>(Dali102DC.Scene0_1, Strings.LocalizedText14, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene1_1,
                        new Parameter<byte>(Dali102DC.Scene1_1, Strings.LocalizedText15, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene2_1,
                        new Parameter<byte>(Dali102DC.Scene2_1, Strings.LocalizedText22, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene3_1,
                        new Parameter<byte>(Dali102DC.Scene3_1, Strings.LocalizedText23, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene4_1,
                        new Parameter<byte>(Dali102DC.Scene4_1, Strings.LocalizedText24, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene5_1,
                        new Parameter<byte>(Dali102DC.Scene5_1, Strings.LocalizedText25, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene6_1,
                        new Parameter<byte>(Dali102DC.Scene6_1, Strings.LocalizedText26, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene7_1,
                        new Parameter<byte>(Dali102DC.Scene7_1, Strings.LocalizedText27, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene8_1,
                        new Parameter<byte>(Dali102DC.Scene8_1, Strings.LocalizedText28, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene9_1,
                        new Parameter<byte>(Dali102DC.Scene9_1, Strings.LocalizedText29, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene10_1,
                        new Parameter<byte>(Dali102DC.Scene10_1, Strings.LocalizedText16, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene11_1,
                        new Parameter<byte>(Dali102DC.Scene11_1, Strings.LocalizedText17, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene12_1,
                        new Parameter<byte>(Dali102DC.Scene12_1, Strings.LocalizedText18, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene13_1,
                        new Parameter<byte>(Dali102DC.Scene13_1, Strings.LocalizedText19, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene14_1,
                        new Parameter<byte>(Dali102DC.Scene14_1, Strings.LocalizedText20, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene15_1,
                        new Parameter<byte>(Dali102DC.Scene15_1, Strings.LocalizedText21, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                //Dali102DC2
                {
                    Dali102DC.PowerOnLevel_2,
                        new Parameter<byte>(Dali102DC.PowerOnLevel_2, Strings.LocalizedText13, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.SystemFailureLevel_2,
                        new Parameter<byte>(Dali102DC.SystemFailureLevel_2, Strings.LocalizedText31, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.MinLevel_2,
                        new Parameter<byte>(Dali102DC.MinLevel_2, Strings.LocalizedText10, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.MaxLevel_2,
                        new Parameter<byte>(Dali102DC.MaxLevel_2, Strings.LocalizedText08, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.FadeRate_2,
                        new Parameter<byte>(Dali102DC.FadeRate_2, Strings.LocalizedText03, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.FadeTime_2,
                        new Parameter<byte>(Dali102DC.FadeTime_2, Strings.LocalizedText04, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.ExtendedFadeTimeBase_2,
                        new Parameter<byte>(Dali102DC.ExtendedFadeTimeBase_2, Strings.LocalizedText01, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.ExtendedFadeTimeMultiplier_2,
                        new Parameter<byte>(Dali102DC.ExtendedFadeTimeMultiplier_2, Strings.LocalizedText02, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.ShortAddress_2,
                        new Parameter<byte>(Dali102DC.ShortAddress_2, Strings.LocalizedText30, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.OperatingMode_2,
                        new Parameter<byte>(Dali102DC.OperatingMode_2, Strings.LocalizedText12, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.GearGroups_2,
                        new Parameter<ushort>(Dali102DC.GearGroups_2, Strings.LocalizedText05, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene0_2,
                        new Parameter<byte>(Dali102DC.Scene0_2, Strings.LocalizedText14, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene1_2,
                        new Parameter<byte>(Dali102DC.Scene1_2, Strings.LocalizedText15, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene2_2,
                        new Parameter<byte>(Dali102DC.Scene2_2, Strings.LocalizedText22, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene3_2,
                        new Parameter<byte>(Dali102DC.Scene3_2, Strings.LocalizedText23, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene4_2,
                        new Parameter<byte>(Dali102DC.Scene4_2, Strings.LocalizedText24, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene5_2,
                        new Parameter<byte>(Dali102DC.Scene5_2, Strings.LocalizedText25, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene6_2,
                        new Parameter<byte>(Dali102DC.Scene6_2, Strings.LocalizedText26, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene7_2,
                        new Parameter<byte>(Dali102DC.Scene7_2, Strings.LocalizedText27, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene8_2,
                        new Parameter<byte>(Dali102DC.Scene8_2, Strings.LocalizedText28, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene9_2,
                        new Parameter<byte>(Dali102DC.Scene9_2, Strings.LocalizedText29, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene10_2,
                        new Parameter<byte>(Dali102DC.Scene10_2, Strings.LocalizedText16, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene11_2,
                        new Parameter<byte>(Dali102DC.Scene11_2, Strings.LocalizedText17, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene12_2,
                        new Parameter<byte>(Dali102DC.Scene12_2, Strings.LocalizedText18, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene13_2,
                        new Parameter<byte>(Dali102DC.Scene13_2, Strings.LocalizedText19, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene14_2,
                        new Parameter<byte>(Dali102DC.Scene14_2, Strings.LocalizedText20, true,
                            (ulong)ConstantTable.nf(34), false)
                },
                {
                    Dali102DC.Scene15_2,
                        new Parameter<byte>(Dali102DC.Scene15_2, Strings.LocalizedText21, true,
                            (ulong)ConstantTable.nf(34), false)
                }
            };
        }

        #region Default values

        /// <summary>
        /// Sets the range and starting value of every parameter. The first set is reached through
        /// unsuffixed properties such as PowerOnLevel and Scene0, the second through properties
        /// with the _2 suffix, and both receive identical numbers. In each group of three lines,
        /// Max and Min are assigned before Value.
        /// </summary>
        private void SetDefaultValues()
        {
            // PowerOnLevel and SystemFailureLevel share one range (0 up to table index 30) and one
            // default (table index 35), which is also the default and Max of MaxLevel.
            PowerOnLevel.Max = (byte)ConstantTable.nf(30);
            PowerOnLevel.Min = 0;
            PowerOnLevel.Value = (byte)ConstantTable.nf(35);
            SystemFailureLevel.Max = (byte)ConstantTable.nf(30);
            SystemFailureLevel.Min = 0;
            SystemFailureLevel.Value = (byte)ConstantTable.nf(35);
            // Only Min and Value are set for MinLevel here, and only Max and Value for MaxLevel,
            // so their other bounds keep whatever the Parameter already held.
            MinLevel.Min = 0;
            MinLevel.Value = 0;
            MaxLevel.Max = (byte)ConstantTable.nf(35);
            MaxLevel.Value = (byte)ConstantTable.nf(35);
            // FadeRate runs from 1 to 15, so 0 is outside its range. FadeTime and
            // ExtendedFadeTimeBase below both run from 0 to 15 and start at 0.
            FadeRate.Max = 15;
            FadeRate.Min = 1;
            FadeRate.Value = (byte)ConstantTable.nf(7);
            FadeTime.Max = 15;
            FadeTime.Min = 0;
            FadeTime.Value = 0;
            ExtendedFadeTimeBase.Max = 15;
            ExtendedFadeTimeBase.Min = 0;
            ExtendedFadeTimeBase.Value = 0;
            ExtendedFadeTimeMultiplier.Max = (byte)ConstantTable.nf(4);
            ExtendedFadeTimeMultiplier.Min = 0;
            ExtendedFadeTimeMultiplier.Value = 0;
            OperatingMode.Max = (byte)ConstantTable.nf(30);
            OperatingMode.Min = 0;
            OperatingMode.Value = (byte)ConstantTable.nf(31);
            ShortAddress.Max = (byte)ConstantTable.nf(30);
            ShortAddress.Min = 0;
            ShortAddress.Value = (byte)ConstantTable.nf(30);
            // GearGroups starts at 0, meaning no group bit is set, so every GetGearGroupMembership
            // call returns false until a bit is set.
            GearGroups.Max = (ushort)ConstantTable.nf(34);
            GearGroups.Min = 0;
            GearGroups.Value = 0;
            // Each scene starts at its own Max. The sixteen scenes of a set share the same range
            // and default.
            Scene0.Max = (byte)ConstantTable.nf(30);
            Scene0.Min = 0;
            Scene0.Value = (byte)ConstantTable.nf(30);
            Scene1.Max = (byte)ConstantTable.nf(30);
            Scene1.Min = 0;
            Scene1.Value = (byte)ConstantTable.nf(30);
            Scene2.Max = (byte)ConstantTable.nf(30);
            Scene2.Min = 0;
            Scene2.Value = (byte)ConstantTable.nf(30);
            Scene3.Max = (byte)ConstantTable.nf(30);
            Scene3.Min = 0;
            Scene3.Value = (byte)ConstantTable.nf(30);
            Scene4.Max = (byte)ConstantTable.nf(30);
            Scene4.Min = 0;
            Scene4.Value = (byte)ConstantTable.nf(30);
            Scene5.Max = (byte)ConstantTable.nf(30);
            Scene5.Min = 0;
            Scene5.Value = (byte)ConstantTable.nf(30);
            Scene6.Max = (byte)ConstantTable.nf(30);
            Scene6.Min = 0;
            Scene6.Value = (byte)ConstantTable.nf(30);
            Scene7.Max = (byte)ConstantTable.nf(30);
            Scene7.Min = 0;
            Scene7.Value = (byte)ConstantTable.nf(30);
            Scene8.Max = (byte)ConstantTable.nf(30);
            Scene8.Min = 0;
            Scene8.Value = (byte)ConstantTable.nf(30);
            Scene9.Max = (byte)ConstantTable.nf(30);
            Scene9.Min = 0;
            Scene9.Value = (byte)ConstantTable.nf(30);
            Scene10.Max = (byte)ConstantTable.nf(30);
            Scene10.Min = 0;
            Scene10.Value = (byte)ConstantTable.nf(30);
            Scene11.Max = (byte)ConstantTable.nf(30);
            Scene11.Min = 0;
            Scene11.Value = (byte)ConstantTable.nf(30);
            Scene12.Max = (byte)ConstantTable.nf(30);
            Scene12.Min = 0;
            Scene12.Value = (byte)ConstantTable.nf(30);
            Scene13.Max = (byte)ConstantTable.nf(30);
            Scene13.Min = 0;
            Scene13.Value = (byte)ConstantTable.nf(30);
            Scene14.Max = (byte)ConstantTable.nf(30);
            Scene14.Min = 0;
            Scene14.Value = (byte)ConstantTable.nf(30);
            Scene15.Max = (byte)ConstantTable.nf(30);
            Scene15.Min = 0;
            Scene15.Value = (byte)ConstantTable.nf(30);

            // The second set mirrors the first line for line. A change to a range or default above
            // must be repeated here to keep the two sets alike.
            PowerOnLevel_2.Max = (byte)ConstantTable.nf(30);
            PowerOnLevel_2.Min = 0;
            PowerOnLevel_2.Value = (byte)ConstantTable.nf(35);
            SystemFailureLevel_2.Max = (byte)ConstantTable.nf(30);
            SystemFailureLevel_2.Min = 0;
            SystemFailureLevel_2.Value = (byte)ConstantTable.nf(35);
            MinLevel_2.Min = 0;
            MinLevel_2.Value = 0;
            MaxLevel_2.Max = (byte)ConstantTable.nf(35);
            MaxLevel_2.Value = (byte)ConstantTable.nf(35);
            FadeRate_2.Max = 15;
            FadeRate_2.Min = 1;
            FadeRate_2.Value = (byte)ConstantTable.nf(7);
            FadeTime_2.Max = 15;
            FadeTime_2.Min = 0;
            FadeTime_2.Value = 0;
            ExtendedFadeTimeBase_2.Max = 15;
            ExtendedFadeTimeBase_2.Min = 0;
            ExtendedFadeTimeBase_2.Value = 0;
            ExtendedFadeTimeMultiplier_2.Max = (byte)ConstantTable.nf(4);
            ExtendedFadeTimeMultiplier_2.Min = 0;
            ExtendedFadeTimeMultiplier_2.Value = 0;
            OperatingMode_2.Max = (byte)ConstantTable.nf(30);
            OperatingMode_2.Min = 0;
            OperatingMode_2.Value = (byte)ConstantTable.nf(31);
            ShortAddress_2.Max = (byte)ConstantTable.nf(30);
            ShortAddress_2.Min = 0;
            ShortAddress_2.Value = (byte)ConstantTable.nf(30);
            // GearGroups_2 starts with no group bits set, just like GearGroups.
            GearGroups_2.Max = (ushort)ConstantTable.nf(34);
            GearGroups_2.Min = 0;
            GearGroups_2.Value = 0;
            Scene0_2.Max = (byte)ConstantTable.nf(30);
            Scene0_2.Min = 0;
            Scene0_2.Value = (byte)ConstantTable.nf(30);
            Scene1_2.Max = (byte)ConstantTable.nf(30);
            Scene1_2.Min = 0;
            Scene1_2.Value = (byte)ConstantTable.nf(30);
            Scene2_2.Max = (byte)ConstantTable.nf(30);
            Scene2_2.Min = 0;
            Scene2_2.Value = (byte)ConstantTable.nf(30);
            Scene3_2.Max = (byte)ConstantTable.nf(30);
            Scene3_2.Min = 0;
            Scene3_2.Value = (byte)ConstantTable.nf(30);
            Scene4_2.Max = (byte)ConstantTable.nf(30);
            Scene4_2.Min = 0;
            Scene4_2.Value = (byte)ConstantTable.nf(30);
            Scene5_2.Max = (byte)ConstantTable.nf(30);
            Scene5_2.Min = 0;
            Scene5_2.Value = (byte)ConstantTable.nf(30);
            Scene6_2.Max = (byte)ConstantTable.nf(30);
            Scene6_2.Min = 0;
            Scene6_2.Value = (byte)ConstantTable.nf(30);
            Scene7_2.Max = (byte)ConstantTable.nf(30);
            Scene7_2.Min = 0;
            Scene7_2.Value = (byte)ConstantTable.nf(30);
            Scene8_2.Max = (byte)ConstantTable.nf(30);
            Scene8_2.Min = 0;
            Scene8_2.Value = (byte)ConstantTable.nf(30);
            Scene9_2.Max = (byte)ConstantTable.nf(30);
            Scene9_2.Min = 0;
            Scene9_2.Value = (byte)ConstantTable.nf(30);
            Scene10_2.Max = (byte)ConstantTable.nf(30);
            Scene10_2.Min = 0;
            Scene10_2.Value = (byte)ConstantTable.nf(30);
            Scene11_2.Max = (byte)ConstantTable.nf(30);
            Scene11_2.Min = 0;
            Scene11_2.Value = (byte)ConstantTable.nf(30);
            Scene12_2.Max = (byte)ConstantTable.nf(30);
            Scene12_2.Min = 0;
            Scene12_2.Value = (byte)ConstantTable.nf(30);
            Scene13_2.Max = (byte)ConstantTable.nf(30);
            Scene13_2.Min = 0;
            Scene13_2.Value = (byte)ConstantTable.nf(30);
            Scene14_2.Max = (byte)ConstantTable.nf(30);
            Scene14_2.Min = 0;
            Scene14_2.Value = (byte)ConstantTable.nf(30);
            Scene15_2.Max = (byte)ConstantTable.nf(30);
            Scene15_2.Min = 0;
            Scene15_2.Value = (byte)ConstantTable.nf(30);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Reads one group bit from GearGroups. Group numbers run in reverse bit order: group 0 is
        /// bit 15 (0x8000) and group 15 is bit 0 (0x0001).
        /// </summary>
        private bool GetGearGroupMembership(int groupNumber)
        {
            // Math.Pow returns a double, which is then truncated to an int. For group 3, 2^(15-3)
            // = 4096, so this tests 0x1000. For group 16, 2^-1 = 0.5 truncates to 0, so the test
            // below reports false.
            int channel = (int)Math.Pow(2, 15 - groupNumber);
            // Any nonzero result of the AND means the single bit is set, so the comparison is
            // against 0 rather than against channel.
            return (GearGroups.Value & channel) > 0;
        }

        /// <summary>
        /// Sets or clears one group bit in GearGroups and leaves the other fifteen bits unchanged.
        /// It uses the same reverse mapping as the getter, so group 0 is bit 15.
        /// </summary>
        private void SetGearGroupMembership(bool valueToSet, int groupNumber)
        {
            // Clearing ANDs with the inverted mask. For group 3: 1 << 12 = 0x1000, inverted and
            // cast to ushort gives 0xEFFF, which clears only that bit.
            if (!valueToSet) GearGroups.Value &= (ushort)~(1 << (15 - (groupNumber & 31)));
            else
            {
                // Setting ORs in the single bit. For group 3, (15 - 3) & 31 = 12 and 1 << 12 =
                // 0x1000. The & 31 keeps the shift count inside 0..31, which matches how C#
                // already masks int shift counts.
                int channel = 1 << ((15 - groupNumber) & 31);
                // The cast to ushort drops the upper 16 bits. With a group number above 15 the
                // shift lands above bit 15, so in an unchecked context nothing is ORed into the
                // mask.
                GearGroups.Value |= (ushort)channel;
            }
        }

        /// <summary>
        /// Same as GetGearGroupMembership, but reads GearGroups_2. Group 0 maps to bit 15 and group
        /// 15 to bit 0.
        /// </summary>
        private bool GetGearGroupMembership_2(int groupNumber)
        {
            // For group 0 this is 2^15 = 32768 (0x8000), the top bit of the ushort mask.
            int channel = (int)Math.Pow(2, 15 - groupNumber);
            return (GearGroups_2.Value & channel) > 0;
        }

        /// <summary>
        /// Same as SetGearGroupMembership, but writes GearGroups_2, so the first set's mask is
        /// never touched.
        /// </summary>
        private void SetGearGroupMembership_2(bool valueToSet, int groupNumber)
        {
            // For group 15: 1 << 0 = 1, inverted and cast to ushort gives 0xFFFE, which clears bit
            // 0 only.
            if (!valueToSet) GearGroups_2.Value &= (ushort)~(1 << (15 - (groupNumber & 31)));
            else
            {
                // For group 15, (15 - 15) & 31 = 0, so channel is 1 and the lowest bit is set.
                int channel = 1 << ((15 - groupNumber) & 31);
                GearGroups_2.Value |= (ushort)channel;
            }
        }

        #endregion
    }
}
