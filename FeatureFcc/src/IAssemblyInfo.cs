using System.Reflection;
[assembly: AssemblyVersion("1.0.4931.3219")]
[assembly: AssemblyTitle("FeatureFcc")]
