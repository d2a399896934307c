/*
 * Tests the ProEasy wrapper against files under a temporary folder that PROEASY_STUB_DIR points
 * to. Each test lays out card or backup files there, calls the wrapper, then checks return codes,
 * the record files it writes and the files left on disk. The queuing test reaches private members
 * through reflection to fill the queuing table and to check that both QueingDelete overloads empty
 * it.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;
using PE = ProEasyDotNet.ProEasy;

namespace Tests.ProEasy
{
	// Each test has its own PROEASY_STUB_DIR; the collection keeps others off the variable meanwhile.
	[Collection("PROEASY_STUB_DIR")]
	public class ProEasyDotNetTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so a fresh GUID gives each test its own
		/// folder.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "proeasy-" + Guid.NewGuid().ToString("N"));

		public ProEasyDotNetTests()
		{
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("PROEASY_STUB_DIR", dir);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("PROEASY_STUB_DIR", null);
			Directory.Delete(dir, true);
		}

		string Put(string path, string text)
		{
			path = Path.Combine(dir, path);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// Record fields are fixed-width ASCII padded with NULs; trimming the padding makes a
		/// 9-byte field holding A read back as A.
		/// </summary>
		static string Text(byte[] rec, int at, int len) => Encoding.ASCII.GetString(rec, at, len).TrimEnd('\0');

		[Fact]
		public void MemoryCardFilesListReadWriteRenameDeleteAndFreeSpace()
		{
			Put("card/N1/A.TXT", "abc");
			Put("card/N1/LOG/RUN.CSV", "1,2");
			string list = Path.Combine(dir, "list.bin"), local = Put("local.txt", "hello"), back = Path.Combine(dir, "back.txt");

			Assert.Equal(0, PE.EasyGetListInSdCard("N1", "\\", out int count, list));
			byte[] rec = File.ReadAllBytes(list);
			// Only A.TXT is listed from the root and the LOG folder is not counted. Each entry
			// takes 32 bytes: name at 0 (9 bytes), extension at 9 (4 bytes) and size as an Int32
			// at 16.
			Assert.Equal((1, 32), (count, rec.Length));
			Assert.Equal(("A", "TXT", 3), (Text(rec, 0, 9), Text(rec, 9, 4), BitConverter.ToInt32(rec, 16)));
			Assert.Equal(0, PE.EasyGetListRecursivelyInSdCard("N1", "", out count, list));
			rec = File.ReadAllBytes(list);
			// Recursive records are 292 bytes each (584 = 2 × 292), with a 261-byte folder field
			// at offset 29; the second record is RUN in \LOG.
			Assert.Equal((2, 584), (count, rec.Length));
			Assert.Equal(("RUN", "\\LOG"), (Text(rec, 292, 9), Text(rec, 292 + 29, 261)));

			Assert.Equal(0, PE.EasyFileWriteInSdCard("N1", local, "LOG", "NEW.TXT"));
			// Written under LOG and read back through \LOG, so both forms of the folder path must
			// reach the same place.
			Assert.Equal(0, PE.EasyFileReadInSdCard("N1", "\\LOG", "NEW.TXT", back, out int size));
			Assert.Equal((5, "hello"), (size, File.ReadAllText(back)));
			Assert.Equal(0, PE.EasyFileRenameInSdCard("N1", "LOG", "NEW.TXT", "OLD.TXT"));
			Assert.Equal(0, PE.EasyFileDeleteInSdCard("N1", "LOG", "OLD.TXT"));
			Assert.Equal(new[] { "RUN.CSV" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(dir, "card/N1/LOG")), Path.GetFileName));
			Assert.Equal(0, PE.EasyGetSdFreeSpaceEx("N1", out int low, out int high));
			// The halves combine into a 64-bit count; low goes through uint so that its sign bit
			// doesn't spread into the high half.
			Assert.True(((long)high << 32 | (uint)low) > 0);

			// a file that isn't there, and a node without a card, are refused
			Assert.NotEqual(0, PE.EasyFileReadInSdCard("N1", "LOG", "OLD.TXT", back, out size));
			Assert.NotEqual(0, PE.EasyFileDeleteInSdCard("N1", "LOG", "OLD.TXT"));
			// N2 has no folder under card.
			Assert.NotEqual(0, PE.EasyGetCfFreeSpace("N2", out low));
		}

		[Fact]
		public void BackupDataReadOverwritesOrAppendsTheLocalFile()
		{
			Put("backup/N1/2_3.bin", "log;");
			string local = Put("local.bin", "old");
			short log = (short)PE.eEASY_BackupDataType.LOG;

			// Rewrite replaces old with log;, then Append adds a second copy, giving log;log;.
			Assert.Equal(0, PE.EasyBackupDataReadEx(local, "N1", log, (short)PE.eEASY_BackupData_SaveMode.SaveMode_Rewrite, 3));
			Assert.Equal(0, PE.EasyBackupDataReadEx(local, "N1", log, (short)PE.eEASY_BackupData_SaveMode.SaveMode_Append, 3));
			Assert.Equal("log;log;", File.ReadAllText(local));
			Assert.NotEqual(0, PE.EasyBackupDataReadEx(local, "N1", log, 0));
		}

		[Fact]
		public void DeviceAndSymbolWritesTakeDotNetObjects()
		{
			Assert.Equal(0, PE.WriteDeviceVariant("N1", "D100", new PE.EasyObject((short)12), 1, (short)PE.eEASY_AppKind.SignedWord));
			Assert.Equal(0, PE.WriteSymbolVariant("N1", "Speed", new PE.EasyObject(2.5)));
			Assert.Equal(0, PE.WriteSymbolVariant("N1", "Name", new PE.EasyObject("abc")));
			Assert.Equal(0, PE.WriteDeviceVariant("N1", "D100", new PE.EasyObject(70000), 1, (short)PE.eEASY_AppKind.SignedDWord));
			// One line per write in the order node, name, value, with 2.5 and 70000 printed as
			// they are. The earlier SignedWord write of 12 to D100 is expected not to appear.
			Assert.Equal(new[] { "N1 Speed 2.5", "N1 Name abc", "N1 D100 70000" }, File.ReadAllLines(Path.Combine(dir, "values.txt")));
		}

		[Fact]
		public void QueingDeleteFreesTheQueuingTable()
		{
			// The private static table and the IntPtr overload of QueuingStart are reached through
			// reflection.
			const BindingFlags any = BindingFlags.Static | BindingFlags.NonPublic;
			var table = (Hashtable)typeof(PE).GetField("m_pQueuingTable", any).GetValue(null);
			var start = typeof(PE).GetMethod("QueuingStart", any, null, new[] { typeof(IntPtr) }, null);
			var server = new IntPtr(5);

			start.Invoke(null, new object[] { new IntPtr(-1) });
			// Starting -1 twice still leaves a single entry for it, so with server added the count
			// comes to 2.
			start.Invoke(null, new object[] { new IntPtr(-1) }); // a second start takes the card over
			start.Invoke(null, new object[] { server });
			var cellType = typeof(PE).GetNestedType("QueuingTblCell", BindingFlags.NonPublic);
			object cell = Activator.CreateInstance(cellType);
			// The cell gets a real block of unmanaged memory and a pinned handle rather than zero
			// pointers.
			cellType.GetField("DataPtr").SetValue(cell, Marshal.AllocHGlobal(16));
			cellType.GetField("GcHndl").SetValue(cell, GCHandle.ToIntPtr(GCHandle.Alloc(new byte[4], GCHandleType.Pinned)));
			var card = table[new IntPtr(-1)];
			((ArrayList)card.GetType().GetField("CellArray").GetValue(card)).Add(cell);
			Assert.Equal(2, table.Count);

			// The parameterless overload removes the -1 entry; the IntPtr overload then removes
			// the server entry, which leaves the table empty.
			typeof(PE).GetMethod("QueingDelete", any, null, Type.EmptyTypes, null).Invoke(null, null);
			Assert.False(table.ContainsKey(new IntPtr(-1)));
			typeof(PE).GetMethod("QueingDelete", any, null, new[] { typeof(IntPtr) }, null).Invoke(null, new object[] { server });
			Assert.Empty(table);
		}
	}
}
