namespace FeatureLampSelection
{
	using FeatureGenerics.ViewModel;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <seealso cref="FeatureGenerics.ViewModel.Parameter" />
	/// <seealso cref="System.IComparable" />
	public partial class LampSelection : Parameter, IComparable
	{
		/// <summary>
		/// The parameters
		/// </summary>
		private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

		/// <summary>The identifier</summary>
		private readonly Parameter<int> _id = new Parameter<int>("Id", Strings.IdentifierMessage);

		/// <summary>The version</summary>
		private readonly Parameter<int> _version = new Parameter<int>("Version", Strings.VersionMessage);

		/// <summary>
		/// Initializes a new instance of the <see cref="LampSelection"/> class.
		/// </summary>
		public LampSelection() : base(Strings.DisplayName, "")
		{
			// Registers _id and _version under the keys "Id" and "Version". Equals, IsValid, Clip,
			// Validate and Serialize all work only through these keys.
			InitializeParameters();
			_id.Max = ConstantProvider.my(43);
			_id.Min = 0;
			_id.Value = 0;
			// Validate runs after Min, Max and Value are set, so the starting status is checked
			// against the final range.
			_id.Validate();
			_version.Max = ConstantProvider.my(46);
			_version.Min = 0;
			_version.Value = 0;
			_version.Validate();
			Type = string.Empty;
		}

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		public Parameter<int> Id => _id;

		/// <summary>
		/// Gets or sets type.
		/// </summary>
		/// <value>The type.</value>
		public string Type { get; set; }

		/// <summary>Gets the version.</summary>
		public Parameter<int> Version => _version;

		/// <summary>Gets a value indicating whether this instance is valid.</summary>
		public override bool IsValid
		{
			get
			{
				// Every registered parameter must be valid. &= does not short-circuit, so every
				// IsValid getter runs. An empty dictionary gives true.
				bool value = true;
				foreach (Parameter param in _parameters.Values)
				{
					value &= param.IsValid;
				}
				return value;
			}
		}

		/// <summary>
		/// Gets the parameters.
		/// </summary>
		/// <value>The parameters.</value>
		internal Dictionary<string, Parameter> Parameters => _parameters;

		#region methods

		/// <summary>
		/// Equals the specified other.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>Bool</returns>
		public override bool Equals(Parameter other)
		{
			var castObject = other as LampSelection;
			if (null == castObject)
			{
				return false;
			}
			bool parameterListEqual = true;
			foreach (var parameter in _parameters)
			{
				// The other instance is looked up by this instance's keys, so both must register
				// the same keys.
				parameterListEqual &= parameter.Value.Equals(castObject.Parameters[parameter.Key]);
			}
			if (parameterListEqual)
			{
				return !Type.Equals(castObject.Type) ? false : true;
			}
			return false;
		}

		/// <summary>
		/// to string method
		/// </summary>
		/// <returns>string</returns>
		public override string ToString()
		{
			string returnValue = string.Empty;
			returnValue += string.Format("Lamp selection: " + Type + Environment.NewLine);
			returnValue += string.Format(Id.Name + ": " + Id.Value + Environment.NewLine);
			returnValue += string.Format(Version.Name + ": " + Version.Value + Environment.NewLine);
			return returnValue;
		}

		/// <summary>Clones this instance.</summary>
		/// <returns>Object type</returns>
		public override object Clone()
		{
			return new LampSelection(this);
		}

		/// <summary>
		/// Compares the specified object for sorting in the specified list.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns>Int value</returns>
		public int CompareTo(object obj)
		{
			// Compares obj's Id against this one, which reverses the usual order. With this Id 2
			// and obj Id 5, the result is 5.CompareTo(2) = 1, so higher Ids sort first. obj must
			// be a non-null LampSelection.
			var convertedObj = ((LampSelection)obj);
			return convertedObj.Id.Value.CompareTo(Id.Value);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object" />, is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			var castObjectToCompare = obj as LampSelection;
			if (null == castObjectToCompare)
			{
				return false;
			}
			bool parameterListEqual = true;
			foreach (var parameter in _parameters)
			{
				parameterListEqual &= parameter.Value.Equals(castObjectToCompare.Parameters[parameter.Key]);
			}
			if (parameterListEqual)
			{
				return !Type.Equals(castObjectToCompare.Type) ? false : true;
			}
			return false;
		}

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		public override int GetHashCode()
		{
			// A constant hash keeps equal instances hashing alike even when Id, Version and Type
			// change.
			return 1;
		}

		/// <summary>
		/// Copies the specified other.
		/// </summary>
		/// <param name="other">The other.</param>
		public override void Copy(Parameter other)
		{
			// other must be a LampSelection. The readonly _id and _version receive the values, so
			// the objects returned by Id and Version stay the same.
			var copiedObject = (LampSelection)other;
			Type = copiedObject.Type;
			_id.Copy(copiedObject.Id);
			_version.Copy(copiedObject.Version);
		}

		/// <summary>Clips this instance.</summary>
		public override void Clip()
		{
			foreach (Parameter param in _parameters.Values)
			{
				param.Clip();
			}
			// Combined after every child has clipped, so the status and _message reflect the
			// clipped values.
			_status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
		}

		/// <summary>Validates this instance.</summary>
		public override void Validate()
		{
			foreach (Parameter param in _parameters.Values)
			{
				param.Validate();
			}
			_status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
		}

		/// <summary>Serializes this instance.</summary>
		/// <returns>The Serialized value of the feature in the form of a Serialized feature item data</returns>
		public override SerializedFeatureItemData Serialize()
		{
			var seriarializedValue = new SerializedFeatureItemData(ReadableName, "", "", null);
			foreach (Parameter param in _parameters.Values)
			{
				seriarializedValue.ItemValues.Add(param.Serialize());
			}
			return seriarializedValue;
		}

		/// <summary>Initializes the parameters.</summary>
		private void InitializeParameters()
		{
			// Add throws on a duplicate key, so this must run only once per instance.
			_parameters.Add("Id", _id);
			_parameters.Add("Version", _version);
		}
		#endregion
	}
}
