/*
 * Exposes the values, maximums and minimums of the three sliders slMinLevel, slMinLevel2 and
 * slMinLevel3, plus the InnerMaxValue of slMinLevel, as integer properties. Each getter calls
 * ThrowIfDisposed and then reads the slider directly. Each setter calls ThrowIfDisposed, stores
 * the value in a private backing field and raises a matching change event through
 * Utility.Threading.ExecuteAction, passing this control. In this code the setters write only those
 * backing fields and never the sliders.
 */
using System;
using System.Windows.Forms;
using Utility;
using WidgetsResources = LordeMex.Properties.Resources;
namespace LordeMex.Features
{
	public partial class ZentevikDali102MCControl : System.Windows.Forms.UserControl
	{
		public int MinLevel {
			get{

				ThrowIfDisposed();

				// Reads the slider's live Value, not _minLevel. A value assigned through the
				// setter shows up here only once the slider itself holds it.
				return slMinLevel.Value;
			}
			set
			{
				int value_copy = value;

				ThrowIfDisposed();

				// Compared with the stored field, not the slider, so assigning the current value
				// raises no event. ThrowIfDisposed still runs first, even for an unchanged value.
				if(this._minLevel == value_copy)
					return;

				this._minLevel = value_copy;

				// The field is updated before this call, so anything that reads _minLevel while
				// the event runs sees the new value. The event goes through ExecuteAction with
				// this control instead of being raised inline.
				Utility.Threading.ExecuteAction(() =>
					{

						OnMinLevelChanged(new EventArgs());

					},this);

				
			}
		}
		public int MinLevel2 {
			get{

				ThrowIfDisposed();

				return slMinLevel2.Value;
			}
			set
			{
				int value_copy = value;

				ThrowIfDisposed();

				// Same early return as MinLevel. For example, assigning 5 twice raises
				// OnMinLevel2Changed only the first time.
				if(this._minLevel2 == value_copy)
					return;

				this._minLevel2 = value_copy;

				Utility.Threading.ExecuteAction(() =>
					{

						OnMinLevel2Changed(new EventArgs());

					},this);

				
			}
		}
		public int MinLevel3 {
			get{

				ThrowIfDisposed();

				return slMinLevel3.Value;
			}
			set
			{
				int value_copy = value;

				ThrowIfDisposed();

				if(this._minLevel3 == value_copy)
					return;

				this._minLevel3 = value_copy;

				Utility.Threading.ExecuteAction(() =>
					{

						OnMinLevel3Changed(new EventArgs());

					},this);

				
			}
		}
		public int MinLevelMax {
			get{

				ThrowIfDisposed();

				// The bound comes from slMinLevel.Maximum, while the setter writes the separate
				// _minLevelMax field.
				return slMinLevel.Maximum;
			}
			set
			{
				int value_copy = value;

				ThrowIfDisposed();

				if(this._minLevelMax == value_copy)
					return;

				this._minLevelMax = value_copy;

				Utility.Threading.ExecuteAction(() =>
					{

						OnMinLevelMaxChanged(new EventArgs());

					},this);

				
			}
		}
		public int MinLevelMax2 {
			get{

				ThrowIfDisposed();

				return slMinLevel2.Maximum;
			}
			set
			{
				int value_copy = value;

				ThrowIfDisposed();

				if(this._minLevelMax2 == value_copy)
					return;

				this._minLevelMax2 = value_copy;

				Utility.Threading.ExecuteAction(() =>
					{

						OnMinLevelMax2Changed(new EventArgs());

					},this);

				
			}
		}
		public int MinLevelMax3 {
			get{

				ThrowIfDisposed();

				return slMinLevel3.Maximum;
			}
			set
			{
				int value_copy = value;

				ThrowIfDisposed();

				if(this._minLevelMax3 == value_copy)
					return;

				this._minLevelMax3 = value_copy;

				Utility.Threading.ExecuteAction(() =>
					{

						OnMinLevelMax3Changed(new EventArgs());

					},this);

				
			}
		}
		public int MinLevelMin {
			get{

				ThrowIfDisposed();

				// The getter reads slMinLevel.Minimum, and the setter writes _minLevelMin.
				return slMinLevel.Minimum;
			}
			set
			{
				int value_copy = value;

				ThrowIfDisposed();

				if(this._minLevelMin == value_copy)
					return;

				this._minLevelMin = value_copy;

				Utility.Threading.ExecuteAction(() =>
					{

						OnMinLevelMinChanged(new EventArgs());

					},this);

				
			}
		}
		public int MinLevelMin2 {
			get{

				ThrowIfDisposed();

				return slMinLevel2.Minimum;
			}
			set
			{
				int value_copy = value;

				ThrowIfDisposed();

				if(this._minLevelMin2 == value_copy)
					return;

				this._minLevelMin2 = value_copy;

				Utility.Threading.ExecuteAction(() =>
					{

						OnMinLevelMin2Changed(new EventArgs());

					},this);

				
			}
		}
		public int MinLevelMin3 {
			get{

				ThrowIfDisposed();

				return slMinLevel3.Minimum;
			}
			set
			{
				int value_copy = value;

				ThrowIfDisposed();

				if(this._minLevelMin3 == value_copy)
					return;

				this._minLevelMin3 = value_copy;

				Utility.Threading.ExecuteAction(() =>
					{

						OnMinLevelMin3Changed(new EventArgs());

					},this);

				
			}
		}
		public int MinLevelMaxInner {
			get{

				ThrowIfDisposed();

				// The getter reads the slider's InnerMaxValue, and the setter writes the separate
				// _minLevelMaxInner field.
				return slMinLevel.InnerMaxValue;
			}
			set
			{
				int value_copy = value;

				ThrowIfDisposed();

				// This setter has no equality check, unlike the others. Assigning 10 and then 10
				// again raises OnMinLevelMaxInnerChanged both times.
				this._minLevelMaxInner = value_copy;

				Utility.Threading.ExecuteAction(() =>
					{

						OnMinLevelMaxInnerChanged(new EventArgs());

					},this);

				
			}
		}
	}
}
