/*
 * Upgrades coded-light feature data between versions. ConversionPossible decides from the stored
 * and target versions. ConvertData rewrites data stored at version pk(0) when the target is
 * higher: the coded-light text cell becomes a hex string of a fixed-length byte array.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;
using Utility;

internal class FeatureVersionConverter : IFeatureConversion
{
	public bool ConversionPossible(FeatureData data, int targetVersion)
	{
		int featureVersion = data.FeatureVersion;
		int minVersion = ConstantSource.pk(0);
		if (featureVersion < minVersion)
		{
			return ConstantSource.pk(2) != 0;
		}
		if (data.FeatureVersion <= ConstantSource.pk(1))
		{
			return (targetVersion == ConstantSource.pk(0) ? 1 : 0) == ConstantSource.pk(2);
		}
		return ConstantSource.pk(2) != 0;
	}

	public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
	{
		// If the data is already at or past the target, nothing is done, so repeated calls leave
		// it unchanged.
		if (data.FeatureVersion >= targetVersion)
		{
			return;
		}
		if (data.FeatureVersion == ConstantSource.pk(0) && targetVersion > ConstantSource.pk(0))
		{
			ConvertCodedLightData(data);
		}
	}

	private static void ConvertCodedLightData(FeatureData data)
	{
		data.FeatureVersion = ConstantSource.pk(1);
		FeatureItemData featureItemData = data.ItemData[Utility.FeatureSet.CodedLightInjector.CodedLightData];
		string codedLightText = (string)featureItemData.FeatureData.Rows[ConstantSource.pk(2)][Utility.FeatureSet.CodedLightInjector.CodedLightData];
		byte[] codedLightBytes = Encoding.ASCII.GetBytes(codedLightText);
		// The array is padded with zero bytes or truncated to exactly pk(3) bytes. ASCII encoding
		// has already turned any non-ASCII character into '?'.
		Array.Resize(ref codedLightBytes, ConstantSource.pk(3));
		featureItemData.FeatureData.Rows[ConstantSource.pk(2)][Utility.FeatureSet.CodedLightInjector.CodedLightData] = Conversion.ParseByteArrayToHexString(codedLightBytes);
	}
}
