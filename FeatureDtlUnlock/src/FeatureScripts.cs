namespace FeatureDtlUnlock
{
	/// <summary>
	/// Script ids of the DTL_Unlock plug-in (written anew: no file holds it).
	/// </summary>
	internal static class FeatureScripts
	{
		/// <summary>
		/// No file gives the id; it is the feature id, as for the other plug-ins whose script ids no file gives.
		/// </summary>
		internal static readonly string Default = Utility.FeatureSet.DtlUnlock.FeatureId;
	}
}
