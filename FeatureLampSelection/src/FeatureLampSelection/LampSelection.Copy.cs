namespace FeatureLampSelection
{
	public partial class LampSelection
	{
		/// <summary>
		/// Copy constructor used by Clone: the new instance has its own Id and Version
		/// parameters, holding the values of <paramref name="other"/>.
		/// </summary>
		private LampSelection(LampSelection other) : base(other.Name, other.ReadableName)
		{
			InitializeParameters();
			Copy(other);
		}
	}
}
