using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FeaturesHandler;
using FeaturesHandler.FeatureFactories;
using Utility;

namespace MultiOne.Tests
{
	/// <summary>
	/// The ActiLume mode, scene and wireless mode plug-ins (part FeatureActiLume) as 072's ActiLume
	/// builders take them from FeaturePluginLoader.
	/// </summary>
	public class FeatureActiLumeModeSceneTests
	{
		/// <summary>
		/// The infos that 072's named ActiLume builder (e.g. BuildFeaturesForActiLumeGroup) makes for a
		/// device whose feature list holds the feature with this extension, with full functionality.
		/// </summary>
		internal static List<IFeatureInfo> FactoryInfos(string builder, IFeatures feature, int extension, int version = 1)
		{
			var infos = new List<IFeatureInfo>();
			object privileges = Activator.CreateInstance(typeof(FeatureInfo).Assembly.GetType("PrivilegesNative", true), true);
			MethodInfo build = typeof(AbstractFeatureFactory).GetMethod(builder, BindingFlags.Instance | BindingFlags.NonPublic);
			var arguments = new List<object> { infos, new List<IFeatureSettings> { new FeatureSettings(feature.FeatureId, version, extension) }, privileges, true };
			build.Invoke(new ExpertFeatureFactory(), arguments.Take(build.GetParameters().Length).ToArray());
			return infos;
		}
	}
}
