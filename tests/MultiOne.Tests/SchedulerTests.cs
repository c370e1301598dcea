using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileHandler;
using FileHandler.XML;
using Scheduler;
using Xunit;

namespace MultiOne.Tests
{
	// Run apart from the other tests: CloudTests rewrites the configuration that XmlSerializer reads
	// on its first use under Mono.
	[CollectionDefinition(nameof(SchedulerTests), DisableParallelization = true)]
	[Collection(nameof(SchedulerTests))]
	public class SchedulerTests
	{
		// The program's plain XML reader and writer behind the accessor the schedule file handler takes.
		private class XmlFileAccessor : INonStaticFileAccessor
		{
			public object Load(string path, Type type) => XMLHandler.Load(path, type);

			public void SaveObjectToXml(string path, object obj, Type type) => XMLHandler.SaveObjectToXml(path, obj, type);

			public void SerializeObjectAndEncrypt(object obj, string path) => throw new NotSupportedException();
		}

		[Fact]
		public void SavedScheduleLoadsBackWithTheSameItems()
		{
			var commands = new Dictionary<int, string> { { 0, "RESET" } };
			var schedule = new Schedule(true, commands);
			schedule.Add(Schedule.ScheduleItemType.ForLoop);
			schedule.InsertAfter(Schedule.ScheduleItemType.Command, 0);
			schedule.InsertAfter(Schedule.ScheduleItemType.MemoryBank, 1);

			var items = schedule.ScheduleItems.ToArray();
			((BeginForItem)items[0]).MaxCount = 3;
			var cmd = (CmdItem)items[1];
			cmd.DataArray = new byte[] { 1, 2 };
			cmd.TimeOut = 250;
			cmd.Address = "7";
			var dc = (DcItem)items[2];
			dc.ItemType = DcItem.DcItemType.Write;
			dc.Dc = "DC1";
			dc.Field = "Level";
			dc.DataSize = 2;
			dc.Data = "258";
			dc.UseStartTime = true;
			dc.StartTime = new DateTime(2024, 1, 2, 3, 4, 5);

			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			try
			{
				var handler = new ScheduleFileHandler(new XmlFileAccessor());
				handler.SaveToFile(path, schedule, ScheduleFileHandler.FileExtension.Xml);
				var loaded = handler.Load(path, true, commands);

				var back = loaded.ScheduleItems.ToArray();
				Assert.Equal(items.Select(i => i.GetType()), back.Select(i => i.GetType()));
				Assert.Equal(3, ((BeginForItem)back[0]).MaxCount);
				var cmdBack = (CmdItem)back[1];
				Assert.Equal(cmd.CmdId, cmdBack.CmdId);
				Assert.Equal("RESET", cmdBack.CmdName);
				Assert.Equal(cmd.DataArray, cmdBack.DataArray);
				Assert.Equal(250, cmdBack.TimeOut);
				Assert.Equal("7", cmdBack.Address);
				var dcBack = (DcItem)back[2];
				Assert.Equal(DcItem.DcItemType.Write, dcBack.ItemType);
				Assert.Equal("DC1", dcBack.Dc);
				Assert.Equal("Level", dcBack.Field);
				Assert.Equal(2, dcBack.DataSize);
				Assert.Equal("258", dcBack.Data);
				Assert.Equal(new byte[] { 1, 2 }, dcBack.DataArray);
				Assert.Equal(dc.DataArray, dcBack.DataArray);
				Assert.True(dcBack.UseStartTime);
				Assert.Equal(dc.StartTime, dcBack.StartTime);
				Assert.Equal(dc.ToString(), dcBack.ToString());
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void DataContainerDataTakesADashSeparatedByteListAndAnEightByteNumber()
		{
			var dc = new DcItem { DataSize = 3, Data = "01-02-0A" };
			Assert.Equal(new byte[] { 1, 2, 10 }, dc.DataArray);

			dc.DataSize = 8;
			dc.Data = "258";
			Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 1, 2 }, dc.DataArray);
		}
	}
}
