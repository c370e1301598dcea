using System.Reflection;

[assembly: AssemblyTitle("FeatureSoftwareUpdateDali")]
