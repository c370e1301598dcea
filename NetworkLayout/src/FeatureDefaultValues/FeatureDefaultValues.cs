namespace NetworkLayout.FeatureDefaultValues
{
	/// <summary>
	/// Default values shared by the features.
	/// </summary>
	public static class FeatureDefaultValues
	{
		/// <summary>
		/// A timer value that stands for "infinite" (the same 255 the ActiLume data handlers write).
		/// </summary>
		public const int INFINITY_VALUE = 255;
	}
}
