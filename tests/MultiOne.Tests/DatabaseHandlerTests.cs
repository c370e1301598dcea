using System;
using System.IO;
using DatabaseHandler;
using Xunit;

namespace MultiOne.Tests
{
	public class DatabaseHandlerTests
	{
		[Fact]
		public void MemoryBankLookUpsAnswerKnownLayoutsAndNothingForUnknownOnes()
		{
			IMemoryBanksDatabaseHandler database = MemoryBanksDatabaseHandler.Instance;

			MemoryBanksDatabaseHandler.ParameterValues uid = database.GetParameterValues(0x6437, 1, 56, "UID");
			Assert.Equal(5, uid.Offset);
			Assert.Equal(8, uid.BytesToRead);
			Assert.True(database.CheckIfMemoryBankIsSupported(0x6437, 1, 56));
			Assert.False(database.CheckIfMemoryBankIsSupported(0x6437, 1, 57));
			Assert.Null(database.GetParameterValues(0x6437, 1, 57, "UID"));
		}

		[Fact]
		public void UnreadableDatabaseGivesDatabaseException()
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "MemoryBanks.db");
			IMemoryBanksDatabaseHandler database = MemoryBanksDatabaseHandler.Instance;
			byte[] original = File.ReadAllBytes(file);
			try
			{
				File.WriteAllText(file, "this is not a database");
				Assert.Throws<DatabaseException>(() => database.CheckIfMemoryBankIsSupported(0x6437, 1, 56));
			}
			finally
			{
				File.WriteAllBytes(file, original);
			}
		}
	}
}
