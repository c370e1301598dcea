/*
 * Holds the shared state of a named parameter, with a unit and a readable name, and leaves
 * validity, equality, copying, cloning, clipping, validation and serialization to subclasses.
 * Setting Status or StatusMessage to a different value raises ParameterChanged, which carries the
 * changed property and the current _canClip flag.
 */
using System;
namespace FeatureGenerics.ViewModel
{
	public abstract class Parameter : ICloneable, IEquatable<Parameter>
	{
		public event EventHandler<ParameterChangedEventArgs> ParameterChanged;
		protected ParameterStatus _status = ParameterStatus.Empty;
		protected string _message = string.Empty;
		/// <summary>
		/// Sent with every ParameterChanged event; it stays false unless a subclass sets it.
		/// </summary>
		protected bool _canClip = false;
		public abstract bool IsValid
		{
			get;
		}
		public ParameterStatus Status
		{
			get
			{
				// A parameter that has no status yet and is not valid reads as InvalidValue;
				// otherwise the stored status is returned.
				bool flag = this._status == ParameterStatus.Empty && !this.IsValid;
				if (flag)
				{
					return ParameterStatus.InvalidValue;
				}
				return this._status;
			}
			set
			{
				// Assigning the status it already holds raises no event.
				bool flag = this._status != value;
				if (flag)
				{
					this._status = value;
					this.InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Status);
				}
			}
		}
		public virtual string StatusMessage
		{
			get
			{
				return this._message;
			}
			set
			{
				// The comparison is ordinal string equality, so the same text assigned again
				// raises no event.
				bool flag = this._message != value;
				if (flag)
				{
					this._message = value;
					this.InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.StatusMessage);
				}
			}
		}
		public string Unit
		{
			get;
			set;
		}
		public string Name
		{
			get;
			set;
		}
		public string ReadableName
		{
			get;
			set;
		}

		public abstract bool Equals(Parameter other);

		public abstract void Copy(Parameter other);

		public abstract object Clone();

		public abstract void Clip();

		public abstract void Validate();

		public abstract SerializedFeatureItemData Serialize();

		protected void InvokeParameterChanged(ParameterChangedEventArgs.PropertyName propertyName)
		{
			// Copying the delegate to a local first keeps a handler that is removed after the null
			// check from causing a null dereference on the call.
			EventHandler<ParameterChangedEventArgs> handler = this.ParameterChanged;
			bool flag = handler == null;
			if (!flag)
			{
				handler(this, new ParameterChangedEventArgs(propertyName, this._canClip));
			}
		}

		protected Parameter(string name, string readableName = "")
		{
			this.Name = name;
			// A null or empty readable name falls back to Name, so ("width") gives ReadableName
			// "width".
			this.ReadableName = ((!string.IsNullOrEmpty(readableName)) ? readableName : name);
		}
	}
}
