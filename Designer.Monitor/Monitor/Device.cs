using System;
using System.IO;
using BradeVel.Monitor.Interface;

namespace BradeVel.Monitor.Device
{
	public enum OnlineEditState { Sucseed, Running, LogicMissmatch }

	/// <summary>Access ticket handed over by the editor (the wire carries its 10 bytes).</summary>
	public class Ticket
	{
	}

	/// <summary>Data size codes sent with a read/write of variables (the values of Device.*DevSize:
	/// bit sizes for bit/16/32-bit data, 64 + bytes/2 for REAL, 192 + bytes/2 for the structs).</summary>
	public enum DataLength : byte
	{
		DATA_SIZE_BIT = 1, DATA_SIZE_16BIT = 16, DATA_SIZE_32BIT = 32, DATA_SIZE_64BIT = 68,
		DATA_SIZE_TIMER = 200, DATA_SIZE_COUNTER = 198, DATA_SIZE_DATE = 198, DATA_SIZE_TIME = 200, DATA_SIZE_PID = 208
	}

	public struct TimerStruct { public int PT, ET, ET2, TB; public bool Q, TI, R; }

	public struct CounterStruct { public int PV, CV; public bool Q, QD, QU, UP, R; }

	public struct DateStruct { public int YR, MO, DAY; }

	public struct TimeStruct { public int HR, MIN, SEC, MS; }

	public struct PIDStruct { public int KP, TR, TD, PA, BA, ST, Reserve; public bool Q, UO, TO, PF, IF; }

	/// <summary>Current value table (65536 bytes) and force table (4096 bytes: force state bits,
	/// force values 2048 bytes on) of the bit devices, as the device sends them.</summary>
	public class CurrentVarTable
	{
		// bit devices: code, number, byte offset in the tables, first address
		static readonly int[,] bitDevices = { { 54, 0x400, 0x0, 0 }, { 34, 0x100, 0x80, 0 }, { 36, 0x100, 0xC0, 0 }, { 50, 0x600, 0x100, 0 },
			{ 18, 0x100, 0x1E0, 8000 }, { 20, 0x100, 0x200, 8256 }, { 52, 0x1940, 0x260, 1536 }, { 56, 0xC00, 0x588, 1024 }, { 114, 0x200, 0x708, 0 } };
		const int ForceStateOffset = 2048;
		byte[] current = new byte[65536];
		byte[] force = new byte[4096];
		int nBadge;

		public void SetCurrentValue(byte[] byCurrent) { current = byCurrent; nBadge++; }

		/// <summary>The current table; nBadge counts the tables set so far.</summary>
		public byte[] GetCurrentTable(out int nBadge) { nBadge = this.nBadge; return current; }

		public void SetForceValue(byte[] byForce) { force = byForce; }

		/// <summary>The index-th forced variable (0 on) of the force table.</summary>
		public bool GetForceDeviceInfo(int index, out byte byDevcode, out ushort uVarAddress, out ushort uForceAddress, out ushort pForceByte, out byte lpForceBit)
		{
			for (int d = 0; d < bitDevices.GetLength(0); d++)
				for (int a = 0; a < bitDevices[d, 1]; a++)
				{
					int pos = bitDevices[d, 2] * 8 + a;
					if ((force[pos / 8] & (1 << (pos % 8))) != 0 && index-- == 0)
					{
						byDevcode = (byte)bitDevices[d, 0]; uVarAddress = (ushort)(bitDevices[d, 3] + a); uForceAddress = (ushort)pos;
						pForceByte = (ushort)(pos / 8); lpForceBit = (byte)(1 << (pos % 8));
						return true;
					}
				}
			byDevcode = 0; uVarAddress = uForceAddress = pForceByte = 0; lpForceBit = 0;
			return false;
		}

		/// <summary>nRet: 0 done, -1 unknown device, 11 address out of the table.</summary>
		public void GetForceValue(byte byDevcode, ushort wVarAddress, out ForceValue fv, out int nRet)
		{
			fv = ForceValue.fvInit;
			int pos;
			nRet = Locate(byDevcode, wVarAddress, out pos, 11);
			if (nRet != 0) return;
			byte bit = (byte)(1 << (pos % 8));
			if ((force[pos / 8] & bit) != 0)
				fv = (force[ForceStateOffset + pos / 8] & bit) != 0 ? ForceValue.fvOn : ForceValue.fvOff;
		}

		/// <summary>Returns 0 done, 1 unknown device, 12 address out of the table.</summary>
		public int SetForceValue(byte byDevcode, ushort wVarAddress, ForceValue fv)
		{
			int pos;
			int nRet = Locate(byDevcode, wVarAddress, out pos, 12);
			if (nRet != 0) return nRet == -1 ? 1 : nRet;
			byte bit = (byte)(1 << (pos % 8));
			force[pos / 8] = (byte)(fv == ForceValue.fvInit ? force[pos / 8] & ~bit : force[pos / 8] | bit);
			int v = ForceStateOffset + pos / 8;
			force[v] = (byte)(fv == ForceValue.fvOn ? force[v] | bit : force[v] & ~bit);
			return 0;
		}

		int Locate(byte byDevcode, ushort wVarAddress, out int pos, int outOfRange)
		{
			pos = 0;
			for (int d = 0; d < bitDevices.GetLength(0); d++)
				if ((bitDevices[d, 0] | 0x80) == (byDevcode | 0x80))
				{
					int a = wVarAddress - bitDevices[d, 3];
					if (a < 0 || a >= bitDevices[d, 1]) return outOfRange;
					pos = bitDevices[d, 2] * 8 + a;
					return 0;
				}
			return -1;
		}
	}

	/// <summary>The 8-byte status block of the device.</summary>
	public class CurrentStsTable
	{
		public byte[] status = new byte[8];

		public void SetStsTable(ref MemoryStream mStream)
		{
			mStream.Read(status, 0, status.Length);
		}
	}
}
