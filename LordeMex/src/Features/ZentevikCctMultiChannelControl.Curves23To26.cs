/*
 * Exposes the CCT value and warm and cold percentage for each curve point from 23 to 26 as
 * properties, with point 23 showing only its cold percentage. Every property follows one pattern.
 * The setter checks that the control is not disposed, compares the new value with a cached backing
 * field, and on a change stores it and sends the NumericUpDown update through
 * Utility.Threading.ExecuteAction with this control. The getter skips the cache and reads the
 * NumericUpDown itself.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
   public partial class ZentevikCctMultiChannelControl : UserControl
   {
      /// <summary>
      /// Cold percentage of curve point 23, kept in the byte range 0 to 255 by its type.
      /// </summary>
      public byte ColdPercentageNumeric23
      {
         set
         {
            // Runs before the cache is compared or written, so a disposed control fails before any
            // state changes.
            EnsureNotDisposed();
            // The comparison is against the cached field, not the control. Setting the value that
            // was last set returns at once and sends no UI update, even if the control now shows
            // something else.
            if (_numericUpDownColdPercentageValue23 != value)
            {
               _numericUpDownColdPercentageValue23 = value;

               // Only the UI write goes through ExecuteAction with this control, while the cache
               // is updated on the calling thread.
               Utility.Threading.ExecuteAction(() =>
               {
                  // NumericUpDown.Value throws ArgumentOutOfRangeException when the value is
                  // outside the control's Minimum to Maximum range.
                  nudColdValue23.Value = value;
               }, this);

            }
         }
         get
         {
            EnsureNotDisposed();
            // Casting a decimal to byte truncates the fraction and throws OverflowException if the
            // result does not fit, for example a Maximum set above 255.
            return (byte)nudColdValue23.Value;
         }

      }
      /// <summary>
      /// CCT value of curve point 24, typed int, so its range depends only on the control's Minimum
      /// and Maximum.
      /// </summary>
      public int CctValueNumeric24
      {
         set
         {
           EnsureNotDisposed();
            // A change is detected here by comparing with _numericUpDownCctCurveValue24, in the
            // same way as the cold value of point 23.
            if (_numericUpDownCctCurveValue24 != value)
            {
               _numericUpDownCctCurveValue24 = value;

               Utility.Threading.ExecuteAction(() =>
               {
                  nudCctCurveValue24.Value = value;
               }, this);

            }
         }
         get
         {
            EnsureNotDisposed();
            // The decimal is truncated to int, so a control set to two decimal places showing
            // 2700.75 returns 2700.
            return (int)nudCctCurveValue24.Value;
         }


      }
      /// <summary>
      /// Warm percentage of curve point 24. The setter and getter follow the same cache-compare and
      /// cast rules as the cold percentage.
      /// </summary>
      public byte WarmPercentageNumeric24
      {
         set
         {
            EnsureNotDisposed();
            if (_numericUpDownWarmPercentageValue24 != value)
            {
               _numericUpDownWarmPercentageValue24 = value;

               Utility.Threading.ExecuteAction(() =>
               {
                  nudWarmValue24.Value = value;
               }, this);

            }
         }
    	 get
         {
            EnsureNotDisposed();
            return (byte)nudWarmValue24.Value;
         }

      }
      /// <summary>
      /// Cold percentage of curve point 24.
      /// </summary>
      public byte ColdPercentageNumeric24
      {
         set
         {
            EnsureNotDisposed();
            if (_numericUpDownColdPercentageValue24 != value)
            {
               _numericUpDownColdPercentageValue24 = value;

               Utility.Threading.ExecuteAction(() =>
               {
                  nudColdValue24.Value = value;
               }, this);

            }
         }
      get
         {
            EnsureNotDisposed();
            return (byte)nudColdValue24.Value;
         }

      }
      /// <summary>
      /// CCT value of curve point 25.
      /// </summary>
      public int CctValueNumeric25
      {
         set
         {
           EnsureNotDisposed();
            if (_numericUpDownCctCurveValue25 != value)
            {
               _numericUpDownCctCurveValue25 = value;

               Utility.Threading.ExecuteAction(() =>
               {
                  nudCctCurveValue25.Value = value;
               }, this);
            }
         }
         get
         {
            EnsureNotDisposed();
            return (int)nudCctCurveValue25.Value;
         }


      }
      /// <summary>
      /// Warm percentage of curve point 25.
      /// </summary>
      public byte WarmPercentageNumeric25
      {
         set
         {
            EnsureNotDisposed();
            if (_numericUpDownWarmPercentageValue25 != value)
            {
               _numericUpDownWarmPercentageValue25 = value;

               Utility.Threading.ExecuteAction(() =>
               {
                  nudWarmValue25.Value = value;
               }, this);

            }
         }
         get
         {
            EnsureNotDisposed();
            return (byte)nudWarmValue25.Value;
         }

      }
      /// <summary>
      /// Cold percentage of curve point 25.
      /// </summary>
      public byte ColdPercentageNumeric25
      {
         set
         {
            EnsureNotDisposed();
            if (_numericUpDownColdPercentageValue25 != value)
            {
               _numericUpDownColdPercentageValue25 = value;

               Utility.Threading.ExecuteAction(() =>
               {
                  nudColdValue25.Value = value;
               }, this);

            }
         }
         get
         {
            EnsureNotDisposed();
            return (byte)nudColdValue25.Value;
         }

      }
      /// <summary>
      /// CCT value of curve point 26.
      /// </summary>
      public int CctValueNumeric26
      {
         set
         {
            EnsureNotDisposed();
            if (_numericUpDownCctCurveValue26 != value)
            {
               _numericUpDownCctCurveValue26 = value;

               Utility.Threading.ExecuteAction(() =>
               {
                  nudCctCurveValue26.Value = value;
               }, this);

            }
         }
         get
         {
            EnsureNotDisposed();
            return (int)nudCctCurveValue26.Value;
         }

      }
      /// <summary>
      /// Warm percentage of curve point 26.
      /// </summary>
      public byte WarmPercentageNumeric26
      {
         set
         {
            EnsureNotDisposed();
            if (_numericUpDownWarmPercentageValue26 != value)
            {
               _numericUpDownWarmPercentageValue26 = value;

               Utility.Threading.ExecuteAction(() =>
               {
                  nudWarmValue26.Value = value;
               }, this);

            }
         }
         get
         {
            EnsureNotDisposed();
            return (byte)nudWarmValue26.Value;
         }

      }
      /// <summary>
      /// Cold percentage of curve point 26.
      /// </summary>
      public byte ColdPercentageNumeric26
      {
         set
         {
            EnsureNotDisposed();
            if (_numericUpDownColdPercentageValue26 != value)
            {
               _numericUpDownColdPercentageValue26 = value;
               // Here too, the cache is already updated when the UI update is handed to
               // ExecuteAction.
               Utility.Threading.ExecuteAction(() =>
               {
                  nudColdValue26.Value = value;
               }, this);

            }
         }
         // Reads nudColdValue26 directly, so the result is whatever that control holds when this
         // runs, which can differ from the value last set.
         get
         {
            EnsureNotDisposed();
            return (byte)nudColdValue26.Value;
         }


      }
   }
}
