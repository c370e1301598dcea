/*
 * Holds a feature identifier with a selection flag, copies instances through a copy constructor,
 * and compares them by identifier and selection together.
 */
using System;
namespace FeatureOwp
{
	public class OwpFeature
	{
		public bool Selected
		{
			get;
			set;
		}
		public string FeatureId
		{
			get;
			private set;
		}
		public OwpFeature(string featureId, bool selected = false)
		{
			this.FeatureId = featureId;
			this.Selected = selected;
		}
		/// <summary>
		/// Copies both values, so changing the copy's Selected leaves the source unchanged.
		/// </summary>
		public OwpFeature(OwpFeature feature)
		{
			this.FeatureId = feature.FeatureId;
			this.Selected = feature.Selected;
		}
		public OwpFeature Clone()
		{
			return new OwpFeature(this);
		}
		public override bool Equals(object obj)
		{
			OwpFeature feature = obj as OwpFeature;
			if (feature != null)
			{
				// Identifier and selection must both match.
				if (this.FeatureId.Equals(feature.FeatureId))
				{
					return this.Selected.Equals(feature.Selected);
				}
			}
			return false;
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
