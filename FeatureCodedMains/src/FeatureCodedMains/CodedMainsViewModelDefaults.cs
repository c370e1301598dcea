using System.Collections.Generic;
using System.Linq;

namespace FeatureCodedMains
{
	/// <summary>
	/// Choices of the fade time lists: each fade time code with its text, and the seconds each code
	/// stands for.
	/// </summary>
	public static class CodedMainsViewModelDefaults
	{
		/// <summary>
		/// Codes 0 to 15 and 0 to 27, the ranges the view model gives the fade time and the fast fade
		/// time; each shown as its number.
		/// </summary>
		public static Dictionary<int, string> FadeTimeIndex { get; } = Codes(15);
		public static Dictionary<int, string> FastFadeTimesIndex { get; } = Codes(27);

		/// <summary>
		/// No file gives the seconds of a code, so these hold none and only the code is shown.
		/// </summary>
		public static Dictionary<int, string> FadeTimeSeconds { get; } = new Dictionary<int, string>();
		public static Dictionary<int, string> FastFadeTimesSeconds { get; } = new Dictionary<int, string>();

		private static Dictionary<int, string> Codes(int max)
		{
			return Enumerable.Range(0, max + 1).ToDictionary(code => code, code => code.ToString());
		}
	}
}
