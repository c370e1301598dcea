using System.Diagnostics;

namespace FeatureLampSelection
{
	/// <summary>
	/// Names the class of the calling method, for error messages.
	/// </summary>
	internal static class ClassNameGetter
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static string GetCurrentClassName()
		{
			return new StackFrame(1, false).GetMethod().DeclaringType.Name;
		}
	}
}
