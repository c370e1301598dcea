/*
 * Holds one selectable feature, with an ID and short name fixed at construction and a Selected
 * flag that callers may change later.
 */
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
	/// <summary>
	/// Keeps this class hidden from COM clients even when its assembly is COM-visible.
	/// </summary>
	[ComVisible(false)]
	public class ZentevikOwpControlFeature
	{
		public ZentevikOwpControlFeature(string featureId, string shortName, bool selected = false)
		{
			FeatureId = featureId;
			ShortName = shortName;
			Selected = selected;
		}

		public string FeatureId { get; private set; }
		public string ShortName { get; private set; }
		public bool Selected { get; set; }
	}
}
