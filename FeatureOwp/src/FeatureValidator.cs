/*
 * Validates an OwpViewModelData by first marking its eight Password and Verify parameters Valid,
 * then running a fixed sequence of checks that can only set them to Error and attach status
 * messages. ValidateViewModel is the only entry point. It rejects null or wrongly typed models
 * with ArgumentException, returns early when the feature is off for the model's version, and
 * otherwise calls the five Verify methods in order. Each check writes StatusMessage directly, so a
 * later check replaces the message an earlier one left on the same parameter. Status stays Error
 * once set. Values are read with int.Parse, so non-numeric text raises FormatException instead of
 * setting an error status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureOwp;

internal static class FeatureValidator
{
   /// <summary>
   /// Throws ArgumentException for a null model, and also for any model that is not an
   /// OwpViewModelData, formatting that message with the expected type's name.
   /// </summary>
   internal static void ValidateViewModel(FeatureViewModel viewModel)
   {
      if (null == viewModel)
      {
         throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
      }

      var concreteViewModel = viewModel as OwpViewModelData;
      if (null == concreteViewModel)
      {
         throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof (OwpViewModelData).Name));
      }

      // All eight statuses are reset before the gate below, so an early return still clears errors
      // from an earlier run. StatusMessage is not reset here.
      concreteViewModel.Password0.Status = ParameterStatus.Valid;
      concreteViewModel.Password1.Status = ParameterStatus.Valid;
      concreteViewModel.Password2.Status = ParameterStatus.Valid;
      concreteViewModel.Password3.Status = ParameterStatus.Valid;
      concreteViewModel.Verify0.Status = ParameterStatus.Valid;
      concreteViewModel.Verify1.Status = ParameterStatus.Valid;
      concreteViewModel.Verify2.Status = ParameterStatus.Valid;
      concreteViewModel.Verify3.Status = ParameterStatus.Valid;

      // For versions above pn(8), the feature counts as on when any entry in Features is selected;
      // older versions use the single FeatureEnabled flag. When the feature is off, nothing beyond
      // the reset happens.
      if (concreteViewModel.FeatureVersion > IntegerConstants.pn(8))
      {
         if (!concreteViewModel.Features.Any(f => f.Selected))
         {
            return;
         }
      }
      else if (!concreteViewModel.FeatureEnabled)
      {
         return;
      }

      // The order decides the final messages: mismatch text from VerifyMatchingValues is replaced
      // by limit text on the same field, and both can be replaced by the group texts from
      // VerifyStepValues.
      VerifyEmptyValues(concreteViewModel);
      VerifyMatchingValues(concreteViewModel);
      VerifyPasswordLimits(concreteViewModel);
      VerifyVerifyLimits(concreteViewModel);
      VerifyStepValues(concreteViewModel);
   }

   /// <summary>
   /// Decides whether VerifyEmptyValues runs. Every path returns the same comparison of
   /// IntegerConstants.pn(7) with zero.
   /// </summary>
   private static bool NoValueChanged(OwpViewModelData concreteViewModel)
   {
      if (concreteViewModel.FeatureVersion <= IntegerConstants.pn(8))
      {
         return IntegerConstants.pn(7) != 0;
      }

      if (!concreteViewModel.EnabledIsRead || concreteViewModel.IsEnabledInDriver)
      {
         return IntegerConstants.pn(7) != 0;
      }

      concreteViewModel.Features.Any(f => f.Selected);
      return IntegerConstants.pn(7) != 0;
   }

   /// <summary>
   /// Returns true only when every one of the four Password values either is empty while pn(10) is
   /// non-zero, or parses to the given value. For example, 5,5,5,5 with value 5 gives true, while
   /// 5,5,6,5 gives false.
   /// </summary>
   private static bool NewSubscriberWasCreated(int value, OwpViewModelData concreteViewModel)
   {
      // Null or empty strings skip parsing. Other text goes through int.Parse, which throws
      // FormatException on non-numeric input and OverflowException outside the Int32 range.
      bool visitor(string x) => string.IsNullOrEmpty(x) ? IntegerConstants.pn(10) != 0 : int.Parse(x) == value;

      var passwords = new List<string>() {concreteViewModel.Password0.Value, concreteViewModel.Password1.Value, concreteViewModel.Password2.Value, concreteViewModel.Password3.Value};

      return passwords.All(visitor);
   }

   /// <summary>
   /// Applies the same all-four test as NewSubscriberWasCreated, but to the four Verify values.
   /// </summary>
   private static bool ExistingSubscriberWasSelected(int value, OwpViewModelData concreteViewModel)
   {
      bool visitor(string x) => string.IsNullOrEmpty(x) ? IntegerConstants.pn(10) != 0 : int.Parse(x) == value;

      var verifications = new List<string>() { concreteViewModel.Verify0.Value, concreteViewModel.Verify1.Value, concreteViewModel.Verify2.Value, concreteViewModel.Verify3.Value };

      return verifications.All(visitor);
   }

   /// <summary>
   /// Marks each null or empty field as Error without setting a StatusMessage, so any message shown
   /// on it comes from a later check or was left from before this call.
   /// </summary>
   private static void VerifyEmptyValues(OwpViewModelData model)
   {
      if (!NoValueChanged(model))
      {
         return;
      }

      if (string.IsNullOrEmpty(model.Password0.Value))
      {
         model.Password0.Status = ParameterStatus.Error;
      }

      if (string.IsNullOrEmpty(model.Password1.Value))
      {
         model.Password1.Status = ParameterStatus.Error;
      }

      if (string.IsNullOrEmpty(model.Password2.Value))
      {
         model.Password2.Status = ParameterStatus.Error;
      }

      if (string.IsNullOrEmpty(model.Password3.Value))
      {
         model.Password3.Status = ParameterStatus.Error;
      }

      if (string.IsNullOrEmpty(model.Verify0.Value))
      {
         model.Verify0.Status = ParameterStatus.Error;
      }

      if (string.IsNullOrEmpty(model.Verify1.Value))
      {
         model.Verify1.Status = ParameterStatus.Error;
      }

      if (string.IsNullOrEmpty(model.Verify2.Value))
      {
         model.Verify2.Status = ParameterStatus.Error;
      }

      if (string.IsNullOrEmpty(model.Verify3.Value))
      {
         model.Verify3.Status = ParameterStatus.Error;
      }
   }

   /// <summary>
   /// Pairs are compared by string value, so "05" and "5" differ, and null differs from an empty
   /// string. Both sides of a mismatched pair become Error, but only the Verify side gets
   /// DisplayText5.
   /// </summary>
   private static void VerifyMatchingValues(OwpViewModelData model)
   {
      if (model.Password0.Value != model.Verify0.Value)
      {
         model.Password0.Status = ParameterStatus.Error;
         model.Verify0.Status = ParameterStatus.Error;
         model.Verify0.StatusMessage = Strings.DisplayText5;
      }

      if (model.Password1.Value != model.Verify1.Value)
      {
         model.Password1.Status = ParameterStatus.Error;
         model.Verify1.Status = ParameterStatus.Error;
         model.Verify1.StatusMessage = Strings.DisplayText5;
      }

      if (model.Password2.Value != model.Verify2.Value)
      {
         model.Password2.Status = ParameterStatus.Error;
         model.Verify2.Status = ParameterStatus.Error;
         model.Verify2.StatusMessage = Strings.DisplayText5;
      }

      if (model.Password3.Value != model.Verify3.Value)
      {
         model.Password3.Status = ParameterStatus.Error;
         model.Verify3.Status = ParameterStatus.Error;
         model.Verify3.StatusMessage = Strings.DisplayText5;
      }
   }

   /// <summary>
   /// Flags each non-empty Password whose parsed value is greater than pn(16). A value equal to
   /// pn(16) passes here but can still be caught by the group check in VerifyStepValues.
   /// </summary>
   private static void VerifyPasswordLimits(OwpViewModelData model)
   {
      if (!string.IsNullOrEmpty(model.Password0.Value) && int.Parse(model.Password0.Value) > IntegerConstants.pn(16))
      {
         model.Password0.Status = ParameterStatus.Error;
         model.Password0.StatusMessage = Strings.DisplayText6;
      }

      if (!string.IsNullOrEmpty(model.Password1.Value) && int.Parse(model.Password1.Value) > IntegerConstants.pn(16))
      {
         model.Password1.Status = ParameterStatus.Error;
         model.Password1.StatusMessage = Strings.DisplayText6;
      }

      if (!string.IsNullOrEmpty(model.Password2.Value) && int.Parse(model.Password2.Value) > IntegerConstants.pn(16))
      {
         model.Password2.Status = ParameterStatus.Error;
         model.Password2.StatusMessage = Strings.DisplayText6;
      }

      if (!string.IsNullOrEmpty(model.Password3.Value) && int.Parse(model.Password3.Value) > IntegerConstants.pn(16))
      {
         model.Password3.Status = ParameterStatus.Error;
         model.Password3.StatusMessage = Strings.DisplayText6;
      }
   }

   /// <summary>
   /// Mirrors VerifyPasswordLimits for the Verify fields. A Verify value that is too large has its
   /// DisplayText5 mismatch message, if any, replaced by DisplayText6.
   /// </summary>
   private static void VerifyVerifyLimits(OwpViewModelData model)
   {
      if (!string.IsNullOrEmpty(model.Verify0.Value) && int.Parse(model.Verify0.Value) > IntegerConstants.pn(16))
      {
         model.Verify0.Status = ParameterStatus.Error;
         model.Verify0.StatusMessage = Strings.DisplayText6;
      }

      if (!string.IsNullOrEmpty(model.Verify1.Value) && int.Parse(model.Verify1.Value) > IntegerConstants.pn(16))
      {
         model.Verify1.Status = ParameterStatus.Error;
         model.Verify1.StatusMessage = Strings.DisplayText6;
      }

      if (!string.IsNullOrEmpty(model.Verify2.Value) && int.Parse(model.Verify2.Value) > IntegerConstants.pn(16))
      {
         model.Verify2.Status = ParameterStatus.Error;
         model.Verify2.StatusMessage = Strings.DisplayText6;
      }

      if (!string.IsNullOrEmpty(model.Verify3.Value) && int.Parse(model.Verify3.Value) > IntegerConstants.pn(16))
      {
         model.Verify3.Status = ParameterStatus.Error;
         model.Verify3.StatusMessage = Strings.DisplayText6;
      }
   }

   /// <summary>
   /// Group checks: when all four Password values match pn(10) or all match pn(16), all four get
   /// Error and DisplayText1 or DisplayText2. The Verify group is tested the same way,
   /// independently of the Password group.
   /// </summary>
   private static void VerifyStepValues(OwpViewModelData model)
   {
      if (NewSubscriberWasCreated(IntegerConstants.pn(10), model))
      {
         model.Password0.Status = ParameterStatus.Error;
         model.Password1.Status = ParameterStatus.Error;
         model.Password2.Status = ParameterStatus.Error;
         model.Password3.Status = ParameterStatus.Error;

         model.Password0.StatusMessage = Strings.DisplayText1;
         model.Password1.StatusMessage = Strings.DisplayText1;
         model.Password2.StatusMessage = Strings.DisplayText1;
         model.Password3.StatusMessage = Strings.DisplayText1;
      }

      // This block runs after the pn(10) block, so if both conditions held, DisplayText2 is the
      // message left on each Password field.
      if (NewSubscriberWasCreated(IntegerConstants.pn(16), model))
      {
         model.Password0.Status = ParameterStatus.Error;
         model.Password1.Status = ParameterStatus.Error;
         model.Password2.Status = ParameterStatus.Error;
         model.Password3.Status = ParameterStatus.Error;

         model.Password0.StatusMessage = Strings.DisplayText2;
         model.Password1.StatusMessage = Strings.DisplayText2;
         model.Password2.StatusMessage = Strings.DisplayText2;
         model.Password3.StatusMessage = Strings.DisplayText2;
      }

      if (ExistingSubscriberWasSelected(IntegerConstants.pn(10), model))
      {
         model.Verify0.Status = ParameterStatus.Error;
         model.Verify1.Status = ParameterStatus.Error;
         model.Verify2.Status = ParameterStatus.Error;
         model.Verify3.Status = ParameterStatus.Error;

         model.Verify0.StatusMessage = Strings.DisplayText1;
         model.Verify1.StatusMessage = Strings.DisplayText1;
         model.Verify2.StatusMessage = Strings.DisplayText1;
         model.Verify3.StatusMessage = Strings.DisplayText1;
      }

      // Like the Password blocks above, this one runs last for the Verify group, so DisplayText2
      // wins over DisplayText1 if both tests pass.
      if (ExistingSubscriberWasSelected(IntegerConstants.pn(16), model))
      {
         model.Verify0.Status = ParameterStatus.Error;
         model.Verify1.Status = ParameterStatus.Error;
         model.Verify2.Status = ParameterStatus.Error;
         model.Verify3.Status = ParameterStatus.Error;

         model.Verify0.StatusMessage = Strings.DisplayText2;
         model.Verify1.StatusMessage = Strings.DisplayText2;
         model.Verify2.StatusMessage = Strings.DisplayText2;
         model.Verify3.StatusMessage = Strings.DisplayText2;
      }
   }
}
