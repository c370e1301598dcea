/// <summary>
/// Splits a version string on one separator character taken from ConstantTable and parses the parts
/// as integers. The shorter overload checks the part count, rewrites the string with a StringTable
/// format and hands it to the longer one, discarding micro. Outputs are reset first, so a wrong
/// part count or an unparsable part leaves them at that reset value.
/// </summary>
internal static class VersionParser
{				
	internal static void ParseVersion(string versionString, out int major, out int minor)
	{
		major = ConstantTable.arr(0);
		minor = ConstantTable.arr(0);

		char[] separators = new char[ConstantTable.arr(2)];
		separators[ConstantTable.arr(0)] = (char)ConstantTable.arr(26);
		if (versionString.Split(separators).Length != ConstantTable.arr(4))
		{
			return;
		}

		int micro;			
		VersionParser.ParseVersion(string.Format(StringTable.aro(26389), versionString), out major, out minor, out micro);
	}

	internal static void ParseVersion(string versionString, out int major, out int minor, out int micro)
	{	
		major = ConstantTable.arr(0);
		minor = ConstantTable.arr(0);
		micro = ConstantTable.arr(0);

		char[] separators = new char[ConstantTable.arr(2)];
		separators[ConstantTable.arr(0)] = (char)ConstantTable.arr(26);
		string[] versionStringComponents = versionString.Split(separators);
		if (versionStringComponents.Length != ConstantTable.arr(8))
		{
			return;
		}

		int[] components = new int[ConstantTable.arr(8)];
		for (int index = ConstantTable.arr(0); index < ConstantTable.arr(8); index += ConstantTable.arr(2))
		{
			int component;
			// One bad part returns before major, minor or micro are assigned from the parsed
			// array.
			if (!int.TryParse(versionStringComponents[index], out component))
			{
				return;
			}
			components[index] = component;
		}

		major = components[ConstantTable.arr(0)];
		minor = components[ConstantTable.arr(2)];
		micro = components[ConstantTable.arr(4)];
	}
}
