/*
 * Builds a fixed table of 62 catalog records and defines the mutable record type that holds them.
 * RecordCatalog.BuildRecords creates a new list of new records on every call. It fills Code and
 * Rank from ChangeFlags.vc calls and Label from LocalizedMessages.uz calls, each with a literal
 * argument. CatalogRecord is a plain holder whose four properties read and write their backing
 * fields with no checks. BuildRecords never assigns Stamp, so every built record carries
 * default(DateTime), which is DateTime.MinValue, until a caller sets it. No state is shared
 * between calls, so a caller that edits the returned records does not affect the next call.
 */
using System;

/// <summary>
/// Static class with no fields, so BuildRecords keeps nothing between calls and each result is
/// built from scratch.
/// </summary>
internal static class RecordCatalog
{
	/// <summary>
	/// Returns the records in the order written, not sorted by Code or Rank, so any lookup by code
	/// must search the list itself. Each of the 62 entries passes a different literal to vc for
	/// Code. The Rank literals repeat: 10 is used in the first, fourth and nineteenth entries. One
	/// entry, the one whose Code argument is 77, sets Rank to the literal -1 instead of a vc
	/// result.
	/// </summary>
	public static System.Collections.Generic.List<CatalogRecord> BuildRecords()
	{
		// The collection initializer calls Add once per entry in source order, so list indexes
		// follow this layout. Inserting or removing an entry shifts the index of every entry after
		// it.
		return new System.Collections.Generic.List<CatalogRecord>
		{
			new CatalogRecord
			{
				// The first four Code arguments, 2, 6, 3 and 4, are the same literals
				// FeatureVersionConverter passes to vc for its version steps. They appear in the
				// order of its upgrade chain, which runs 0 to 2 to 6 to 3 to 4.
				Code = ChangeFlags.vc(2),
				Label = LocalizedMessages.uz(17744),
				Rank = ChangeFlags.vc(10)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(6),
				Label = LocalizedMessages.uz(17727),
				Rank = ChangeFlags.vc(11)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(3),
				Label = LocalizedMessages.uz(17719),
				Rank = ChangeFlags.vc(12)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(4),
				Label = LocalizedMessages.uz(18001),
				Rank = ChangeFlags.vc(10)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(13),
				Label = LocalizedMessages.uz(17961),
				Rank = ChangeFlags.vc(14)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(15),
				Label = LocalizedMessages.uz(17953),
				Rank = ChangeFlags.vc(16)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(14),
				Label = LocalizedMessages.uz(17417),
				Rank = ChangeFlags.vc(17)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(18),
				Label = LocalizedMessages.uz(17891),
				Rank = ChangeFlags.vc(19)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(9),
				Label = LocalizedMessages.uz(17428),
				Rank = ChangeFlags.vc(13)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(8),
				Label = LocalizedMessages.uz(17805),
				Rank = ChangeFlags.vc(20)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(21),
				Label = LocalizedMessages.uz(17794),
				Rank = ChangeFlags.vc(1)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(22),
				Label = LocalizedMessages.uz(17763),
				Rank = ChangeFlags.vc(23)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(24),
				Label = LocalizedMessages.uz(18093),
				Rank = ChangeFlags.vc(25)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(26),
				Label = LocalizedMessages.uz(18106),
				Rank = ChangeFlags.vc(27)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(28),
				Label = LocalizedMessages.uz(18059),
				Rank = ChangeFlags.vc(29)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(23),
				Label = LocalizedMessages.uz(18207),
				Rank = ChangeFlags.vc(27)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(30),
				Label = LocalizedMessages.uz(18199),
				Rank = ChangeFlags.vc(1)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(31),
				Label = LocalizedMessages.uz(16614),
				Rank = ChangeFlags.vc(14)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(32),
				Label = LocalizedMessages.uz(17937),
				Rank = ChangeFlags.vc(10)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(33),
				Label = LocalizedMessages.uz(18411),
				Rank = ChangeFlags.vc(31)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(34),
				Label = LocalizedMessages.uz(18403),
				Rank = ChangeFlags.vc(20)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(35),
				Label = LocalizedMessages.uz(17776),
				Rank = ChangeFlags.vc(31)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(36),
				Label = LocalizedMessages.uz(17736),
				Rank = ChangeFlags.vc(37)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(20),
				Label = LocalizedMessages.uz(17731),
				Rank = ChangeFlags.vc(4)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(38),
				Label = LocalizedMessages.uz(18073),
				Rank = ChangeFlags.vc(36)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(39),
				Label = LocalizedMessages.uz(18021),
				Rank = ChangeFlags.vc(35)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(40),
				Label = LocalizedMessages.uz(18044),
				Rank = ChangeFlags.vc(41)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(42),
				Label = LocalizedMessages.uz(18354),
				Rank = ChangeFlags.vc(43)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(44),
				Label = LocalizedMessages.uz(18334),
				Rank = ChangeFlags.vc(33)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(45),
				Label = LocalizedMessages.uz(18284),
				Rank = ChangeFlags.vc(46)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(47),
				Label = LocalizedMessages.uz(17449),
				Rank = ChangeFlags.vc(35)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(48),
				Label = LocalizedMessages.uz(17441),
				Rank = ChangeFlags.vc(41)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(49),
				Label = LocalizedMessages.uz(17423),
				Rank = ChangeFlags.vc(14)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(50),
				Label = LocalizedMessages.uz(18378),
				Rank = ChangeFlags.vc(49)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(51),
				Label = LocalizedMessages.uz(18369),
				Rank = ChangeFlags.vc(52)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(53),
				Label = LocalizedMessages.uz(18345),
				Rank = ChangeFlags.vc(46)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(54),
				Label = LocalizedMessages.uz(17977),
				Rank = ChangeFlags.vc(51)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(55),
				Label = LocalizedMessages.uz(17922),
				Rank = ChangeFlags.vc(54)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(56),
				Label = LocalizedMessages.uz(17942),
				Rank = ChangeFlags.vc(26)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(16),
				Label = LocalizedMessages.uz(17484),
				Rank = ChangeFlags.vc(15)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(25),
				Label = LocalizedMessages.uz(17454),
				Rank = ChangeFlags.vc(57)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(58),
				Label = LocalizedMessages.uz(17497),
				Rank = ChangeFlags.vc(50)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(59),
				Label = LocalizedMessages.uz(18036),
				Rank = ChangeFlags.vc(22)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(60),
				Label = LocalizedMessages.uz(17996),
				Rank = ChangeFlags.vc(42)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(61),
				Label = LocalizedMessages.uz(18012),
				Rank = ChangeFlags.vc(62)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(63),
				Label = LocalizedMessages.uz(17666),
				Rank = ChangeFlags.vc(64)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(65),
				Label = LocalizedMessages.uz(17693),
				Rank = ChangeFlags.vc(66)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(37),
				Label = LocalizedMessages.uz(17682),
				Rank = ChangeFlags.vc(59)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(67),
				Label = LocalizedMessages.uz(18257),
				Rank = ChangeFlags.vc(15)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(68),
				Label = LocalizedMessages.uz(18229),
				Rank = ChangeFlags.vc(52)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(69),
				Label = LocalizedMessages.uz(18180),
				Rank = ChangeFlags.vc(70)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(71),
				Label = LocalizedMessages.uz(18171),
				Rank = ChangeFlags.vc(40)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(72),
				Label = LocalizedMessages.uz(18127),
				Rank = ChangeFlags.vc(73)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(74),
				Label = LocalizedMessages.uz(18143),
				Rank = ChangeFlags.vc(2)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(75),
				Label = LocalizedMessages.uz(18297),
				Rank = ChangeFlags.vc(23)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(76),
				Label = LocalizedMessages.uz(18248),
				Rank = ChangeFlags.vc(26)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(77),
				Label = LocalizedMessages.uz(18269),
				Rank = -1
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(78),
				Label = LocalizedMessages.uz(17862),
				Rank = ChangeFlags.vc(34)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(79),
				Label = LocalizedMessages.uz(17872),
				Rank = ChangeFlags.vc(45)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(80),
				Label = LocalizedMessages.uz(17825),
				Rank = ChangeFlags.vc(66)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(81),
				Label = LocalizedMessages.uz(16638),
				Rank = ChangeFlags.vc(32)
			},
			new CatalogRecord
			{
				Code = ChangeFlags.vc(82),
				Label = LocalizedMessages.uz(16626),
				Rank = ChangeFlags.vc(83)
			}
		};
	}
}

/// <summary>
/// Mutable data holder with no constructor logic. Any code holding the list can overwrite the
/// values BuildRecords assigned, and a change to one record does not touch the others.
/// </summary>
internal class CatalogRecord
{
	/// <summary>
	/// Backing field for Code, read and written directly by the property with no range check.
	/// </summary>
	private int code;

	/// <summary>
	/// Backing field for Label. It stays null until the setter runs, so a record created outside
	/// BuildRecords without a Label has a null Label.
	/// </summary>
	private string label;

	/// <summary>
	/// Backing field for Rank. It defaults to 0 on a record created without a Rank, which differs
	/// from the -1 one catalog entry sets explicitly.
	/// </summary>
	private int rank;

	/// <summary>
	/// BuildRecords never sets this field, so it stays at DateTime.MinValue on every built record.
	/// A MinValue stamp therefore means the field may not have been assigned since the record was
	/// built.
	/// </summary>
	private System.DateTime stamp;

	public int Code
	{
		get
		{
			return code;
		}
		// Stores any int without checking, so a duplicate or negative code is accepted as is.
		set
		{
			code = value;
		}
	}

	public string Label
	{
		get
		{
			return label;
		}
		// Stores the value as given, including null or an empty string, and no code here checks
		// it.
		set
		{
			label = value;
		}
	}

	public int Rank
	{
		get
		{
			return rank;
		}
		// Stores any int, including the -1 used by one catalog entry, so a consumer that orders or
		// compares by Rank must handle negative values itself.
		set
		{
			rank = value;
		}
	}

	/// <summary>
	/// The only property BuildRecords leaves unset. A caller that wants a meaningful timestamp has
	/// to assign it after building the list.
	/// </summary>
	public System.DateTime Stamp
	{
		get
		{
			return stamp;
		}
		// Stores the DateTime as given, with no conversion between local and UTC time, so its Kind
		// is whatever the caller supplies.
		set
		{
			stamp = value;
		}
	}
}
