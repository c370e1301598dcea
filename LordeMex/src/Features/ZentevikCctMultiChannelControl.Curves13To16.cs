namespace LordeMex.Features
{
   using System.Windows.Forms;
   using Utility;

   ///<summary>
   /// User control holds all code logic related to cct-multichannel controls in HmiMultiChannel feature
   ///</summary>
   public partial class ZentevikCctMultiChannelControl : UserControl
   {
      /// <summary>
      /// Gets or Sets Cold percentage value set in UI for entry 13
      /// </summary>
      /// <value>the cold percentage value</value>
      public byte ColdPercentageNumeric13
      {
         get
         {
            this.EnsureNotDisposed();
            // Value is decimal, so the explicit cast drops any fraction (42.7 becomes 42) and
            // throws OverflowException if the control holds a value outside 0 to 255.
            return (byte)this.nudColdValue13.Value;
         }

         set
         {
            this.EnsureNotDisposed();
            // The check is against the value last written through this property, not what the
            // control shows, so setting that same value again writes nothing even if the on-screen
            // value has changed since.
            if (this._numericUpDownColdPercentageValue13 != value)
            {
               // The field is updated before the control write is handed off, so any more calls
               // with this value before it runs queue nothing further.
               this._numericUpDownColdPercentageValue13 = value;
               // NumericUpDown throws ArgumentOutOfRangeException for a value outside its Minimum
               // and Maximum; that happens when this lambda runs.
               Threading.ExecuteAction(() => { this.nudColdValue13.Value = value; }, this);
            }
         }
      }

      /// <summary>
      /// Gets or Sets Cct value set in UI for entry 14
      /// </summary>
      /// <value>the cct value</value>
      public int CctValueNumeric14
      {
         get
         {
            this.EnsureNotDisposed();
            // The cast to int drops any fraction, so 6500.9 reads back as 6500.
            return (int)this.nudCctCurveValue14.Value;
         }

         set
         {
            this.EnsureNotDisposed();
            // Same rule as ColdPercentageNumeric13: the comparison uses the last value set here,
            // not the control's current value.
            if (this._numericUpDownCctCurveValue14 != value)
            {
               this._numericUpDownCctCurveValue14 = value;
               // Every int converts to decimal exactly, but the control's Minimum and Maximum
               // still limit what it accepts.
               Threading.ExecuteAction(() => { this.nudCctCurveValue14.Value = value; }, this);
            }
         }
      }

      /// <summary>
      /// Gets or Sets Warm percentage value set in UI for entry 14
      /// </summary>
      /// <value>the warm percentage value</value>
      public byte WarmPercentageNumeric14
      {
         get
         {
            this.EnsureNotDisposed();
            // Same cast as entry 13: the fraction is dropped, and a value above 255 throws
            // OverflowException.
            return (byte)this.nudWarmValue14.Value;
         }

         set
         {
            this.EnsureNotDisposed();
            // Same rule as ColdPercentageNumeric13: the comparison uses the last value set here,
            // not the control's current value.
            if (this._numericUpDownWarmPercentageValue14 != value)
            {
               this._numericUpDownWarmPercentageValue14 = value;
               Threading.ExecuteAction(() => { this.nudWarmValue14.Value = value; }, this);
            }
         }
      }

      /// <summary>
      /// Gets or Sets Cold percentage value set in UI for entry 14
      /// </summary>
      /// <value>the cold percentage value</value>
      public byte ColdPercentageNumeric14
      {
         get
         {
            this.EnsureNotDisposed();
            return (byte)this.nudColdValue14.Value;
         }

         set
         {
            this.EnsureNotDisposed();
            if (this._numericUpDownColdPercentageValue14 != value)
            {
               this._numericUpDownColdPercentageValue14 = value;
               Threading.ExecuteAction(() => { this.nudColdValue14.Value = value; }, this);
            }
         }
      }

      /// <summary>
      /// Gets or Sets Cct value set in UI for entry 15
      /// </summary>
      /// <value>the cct value</value>
      public int CctValueNumeric15
      {
         get
         {
            this.EnsureNotDisposed();
            return (int)this.nudCctCurveValue15.Value;
         }

         set
         {
            this.EnsureNotDisposed();
            if (this._numericUpDownCctCurveValue15 != value)
            {
               this._numericUpDownCctCurveValue15 = value;
               Threading.ExecuteAction(() => { this.nudCctCurveValue15.Value = value; }, this);
            }
         }
      }

      /// <summary>
      /// Gets or Sets Warm percentage value set in UI for entry 15
      /// </summary>
      /// <value>the warm percentage value</value>
      public byte WarmPercentageNumeric15
      {
         get
         {
            this.EnsureNotDisposed();
            return (byte)this.nudWarmValue15.Value;
         }

         set
         {
            this.EnsureNotDisposed();
            if (this._numericUpDownWarmPercentageValue15 != value)
            {
               this._numericUpDownWarmPercentageValue15 = value;
               Threading.ExecuteAction(() => { this.nudWarmValue15.Value = value; }, this);
            }
         }
      }

      /// <summary>
      /// Gets or Sets Cold percentage value set in UI for entry 15
      /// </summary>
      /// <value>the cold percentage value</value>
      public byte ColdPercentageNumeric15
      {
         get
         {
            this.EnsureNotDisposed();
            return (byte)this.nudColdValue15.Value;
         }

         set
         {
            this.EnsureNotDisposed();
            if (this._numericUpDownColdPercentageValue15 != value)
            {
               this._numericUpDownColdPercentageValue15 = value;
               Threading.ExecuteAction(() => { this.nudColdValue15.Value = value; }, this);
            }
         }
      }

      /// <summary>
      /// Gets or Sets Cct value set in UI for entry 16
      /// </summary>
      /// <value>the cct value</value>
      public int CctValueNumeric16
      {
         get
         {
            this.EnsureNotDisposed();
            return (int)this.nudCctCurveValue16.Value;
         }

         set
         {
            this.EnsureNotDisposed();
            if (this._numericUpDownCctCurveValue16 != value)
            {
               this._numericUpDownCctCurveValue16 = value;
               Threading.ExecuteAction(() => { this.nudCctCurveValue16.Value = value; }, this);
            }
         }
      }

      /// <summary>
      /// Gets or Sets Warm percentage value set in UI for entry 16
      /// </summary>
      /// <value>the warm percentage value</value>
      public byte WarmPercentageNumeric16
      {
         get
         {
            this.EnsureNotDisposed();
            return (byte)this.nudWarmValue16.Value;
         }

         set
         {
            this.EnsureNotDisposed();
            if (this._numericUpDownWarmPercentageValue16 != value)
            {
               this._numericUpDownWarmPercentageValue16 = value;
               Threading.ExecuteAction(() => { this.nudWarmValue16.Value = value; }, this);
            }
         }
      }

      /// <summary>
      /// Gets or Sets Cold percentage value set in UI for entry 16
      /// </summary>
      /// <value>the cold percentage value</value>
      public byte ColdPercentageNumeric16
      {
         get
         {
            this.EnsureNotDisposed();
            return (byte)this.nudColdValue16.Value;
         }

         set
         {
            this.EnsureNotDisposed();
            if (this._numericUpDownColdPercentageValue16 != value)
            {
               this._numericUpDownColdPercentageValue16 = value;
               Threading.ExecuteAction(() => { this.nudColdValue16.Value = value; }, this);
            }
         }
      }
   }
}
