/*
 * Immutable pair of a working hour and a dim level, both set once at construction.
 */
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
	[ComVisible(false)]
	public class DataGridScene
	{
		public DataGridScene(int workinghour, int dimLevel)
		{
			WorkingHour = workinghour;
			DimLevel = dimLevel;
		}
		public int WorkingHour { get; }
		public int DimLevel { get; }
	}
}
