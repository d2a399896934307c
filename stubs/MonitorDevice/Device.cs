// Stand-in for the target device that Designer.Monitor (008) connects to: its FTP greeting with the
// "csrv" step, and its control server answering the monitor's commands from a small in-memory device.
// Written from the callers in 008 (MonitorDll.cs, MonitoringThread.cs, MonitoringKeepAliveThread.cs).
//
// Wire: on the FTP port the device greets "220 Service ready"; "csrv" gives "200 CSRV Created NNNN"
// (NNNN = the control port, which must be 5001..9999 for the client). On the control port each request
// [cmd, args..][sum16][CR LF] gets one reply [cmd][status][8-byte status block][body][sum16][CR LF].
// The USB link reaches the control port directly: text lines there ("NOOP", "csrv") are answered
// without a port, then binary commands follow on the same connection.
// Values the device takes from the client: size codes BIT 1, 16BIT 16, 32BIT 32, 64BIT 68 (any other
// code: a whole element of ticket[7] bytes); ForceValue 0 release, 1 on, 2 off; ChangeCtrlState
// 0xC0 run, 0x80 step run, 0x40 stop (the status-block bits).
// Access ticket (10 bytes) as this device reads it: [0] bits 0-4 flag bit of a struct's last word,
// [2..3] byte offset of the variable's area in the current-value table, [4..5] element number,
// [6] struct member id (0 = whole), [7] element (struct) size in bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MonitorDevice
{
	public class Device
	{
		public const int BlockSize = 32000;
		const byte BIT = 1, W16 = 16, W32 = 32, W64 = 68;

		// Device areas: code, byte offset in the current-value table, byte length, first address.
		static readonly int[][] Areas = {
			new[] { 54, 0, 128, 0 }, new[] { 34, 128, 32, 0 }, new[] { 36, 192, 32, 0 }, new[] { 50, 256, 192, 0 },
			new[] { 18, 480, 32, 8000 }, new[] { 146, 480, 32, 8000 }, new[] { 20, 512, 32, 8256 }, new[] { 148, 512, 32, 8256 },
			new[] { 52, 608, 808, 1536 }, new[] { 180, 608, 808, 1536 }, new[] { 56, 1416, 384, 1024 }, new[] { 184, 1416, 384, 1024 },
			new[] { 114, 1800, 64, 0 }, new[] { 66, 2048, 32000, 0 }, new[] { 194, 2048, 32000, 0 },
			new[] { 38, 34048, 256, 0 }, new[] { 40, 34560, 256, 0 }, new[] { 82, 35072, 512, 0 }, new[] { 210, 35072, 512, 0 },
			new[] { 84, 35584, 1024, 0 }, new[] { 212, 35584, 1024, 0 }, new[] { 98, 36608, 8192, 0 }, new[] { 226, 36608, 8192, 0 },
			new[] { 100, 44800, 6144, 0 }, new[] { 228, 44800, 6144, 0 }, new[] { 102, 50944, 768, 0 }, new[] { 230, 50944, 768, 0 },
			new[] { 104, 51712, 1024, 0 }, new[] { 232, 51712, 1024, 0 }, new[] { 106, 52736, 256, 0 }, new[] { 234, 52736, 256, 0 },
			new[] { 116, 61440, 1024, 0 }, new[] { 120, 62464, 256, 0 }, new[] { 122, 62720, 512, 0 }, new[] { 118, 63232, 256, 0 },
			new[] { 22, 63488, 2048, 0 }, new[] { 150, 63488, 2048, 0 } };
		static readonly string[] EditFiles = { null, "/LOGIC/LGProg.dat", "/LOGIC/LGVarDB.dat", "/LOGIC/LGVData.dat" };

		// The device: current values (64 KB), force table (2 KB force flags, then 2 KB forced values),
		// control state, logic id and edit count, password users, versions, files and screen records.
		public readonly byte[] Current = new byte[65536], Force = new byte[4096];
		public byte CtrlBits = 0xC0, ErrorBits;
		public bool IOManual, FaultRun, CanMonitorLogic = true, Editing;
		public short LogicId = 1, EditCount;
		public readonly List<Tuple<string, string, byte>> Users = new List<Tuple<string, string, byte>>();
		public ushort CpuId = 0x1A2B, VersionNo = 120;
		public string VersionText = "V1.20.03";
		public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
		public readonly SortedDictionary<int, byte[]> Records = new SortedDictionary<int, byte[]>(); // key: attribute << 16 | no
		readonly Dictionary<int, MemoryStream> edit = new Dictionary<int, MemoryStream>();

		public int FtpPort { get; private set; }
		public int CtrlPort { get; private set; }
		TcpListener ftp, ctrl;
		readonly List<Socket> sockets = new List<Socket>();
		readonly List<Thread> threads = new List<Thread>();
		volatile bool running;

		public Device()
		{
			Users.Add(Tuple.Create("admin", "1234", (byte)2));
			Users.Add(Tuple.Create("op", "1111", (byte)1));
			for (int i = 0; i < 3; i++) Put(2048 + 4 * i, BitConverter.GetBytes(new[] { 1234, -5, 100000 }[i])); // D0..D2
			Current[256] = 0x05;                                                    // M0, M2 on
			Put(35072, BitConverter.GetBytes(1.5f));                                // F0
			Put(35584, BitConverter.GetBytes(2.25));                                // R0
			Put(36608, BitConverter.GetBytes(100)); Put(36612, BitConverter.GetBytes(40));
			Put(36620, BitConverter.GetBytes(unchecked((int)0x80000001)));           // T0: PT 100, ET 40, TB 1, Q on
			Files["/LOGIC/LGSys.dat"] = Encoding.ASCII.GetBytes("LGSYS logic " + LogicId);
			Files["/LOGIC/LGProg.dat"] = Enumerable.Range(0, 40000).Select(i => (byte)(i * 7)).ToArray();
			Files["/USER/SCREEN/System.cfg"] = Encoding.ASCII.GetBytes("[System]\r\nModel=stand-in\r\n");
			for (int no = 1; no <= 3; no++) Records[0x0200 << 16 | no] = Encoding.ASCII.GetBytes("screen " + no);
		}

		void Put(int offset, byte[] bytes) { bytes.CopyTo(Current, offset); }

		// ftpPort 0: any free port; ctrlPort 0: a free port in 5001..9999 (the client reads 4 digits).
		public void Start(int ftpPort, int ctrlPort)
		{
			ftp = new TcpListener(IPAddress.Loopback, ftpPort);
			ftp.Start();
			FtpPort = ((IPEndPoint)ftp.LocalEndpoint).Port;
			var rnd = new Random();
			for (int tries = 0; ctrl == null; tries++)
			{
				var l = new TcpListener(IPAddress.Loopback, ctrlPort != 0 ? ctrlPort : rnd.Next(5001, 10000));
				try { l.Start(); ctrl = l; }
				catch (SocketException) { if (ctrlPort != 0 || tries > 200) { ftp.Stop(); throw; } }
			}
			CtrlPort = ((IPEndPoint)ctrl.LocalEndpoint).Port;
			running = true;
			Run(() => Accept(ftp, false));
			Run(() => Accept(ctrl, true));
		}

		public void Stop()
		{
			running = false;
			ftp?.Stop(); ctrl?.Stop();
			lock (sockets) foreach (var s in sockets) s.Close();
			Thread[] all;
			lock (threads) all = threads.ToArray();
			foreach (var t in all) if (t != Thread.CurrentThread) t.Join(2000);
			ftp = ctrl = null;
		}

		void Run(ThreadStart body)
		{
			var t = new Thread(body) { IsBackground = true };
			lock (threads) threads.Add(t);
			t.Start();
		}

		void Accept(TcpListener listener, bool isCtrl)
		{
			try
			{
				while (running)
				{
					Socket s = listener.AcceptSocket();
					lock (sockets) sockets.Add(s);
					Run(() => Serve(s, isCtrl));
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		void Serve(Socket s, bool isCtrl)
		{
			try
			{
				if (!isCtrl) Send(s, Encoding.ASCII.GetBytes("220 Service ready\r\n"));
				var got = new MemoryStream();
				byte[] buf = new byte[70000];
				for (int n; running && (n = s.Receive(buf)) > 0;)
				{
					got.Write(buf, 0, n);
					byte[] b = got.ToArray();
					int len = b.Length;
					if (b[len - 1] != 10) continue;
					if (b[0] >= 'A')
					{
						Send(s, Encoding.ASCII.GetBytes(Text(Encoding.ASCII.GetString(b).Trim(), isCtrl) + "\r\n"));
					}
					else
					{
						if (len < 4 || b[len - 2] != 13 || Sum(b, len - 4) != BitConverter.ToUInt16(b, len - 4)) continue;
						byte[] req = new byte[len - 4];
						Array.Copy(b, req, req.Length);
						Send(s, Answer(req));
						if (req[0] == 0x01) break;                       // EndMonitor closes the control server
					}
					got.SetLength(0);
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
			finally
			{
				lock (sockets) sockets.Remove(s);
				s.Close();
			}
		}

		static void Send(Socket s, byte[] bytes) { s.Send(bytes); }

		string Text(string line, bool isCtrl)
		{
			if (line.Equals("csrv", StringComparison.OrdinalIgnoreCase))
				return isCtrl ? "200 CSRV Created" : "200 CSRV Created " + CtrlPort.ToString("D4");
			if (line.Equals("NOOP", StringComparison.OrdinalIgnoreCase)) return "200 Command okay";
			return "500 Unsupported command";
		}

		static ushort Sum(byte[] b, int len)
		{
			ushort sum = 0;
			for (int i = 0; i + 1 < len; i += 2) sum += BitConverter.ToUInt16(b, i);
			if (len % 2 != 0) sum += b[len - 1];
			return sum;
		}

		// One reply, computed from the request and the device state.
		byte[] Answer(byte[] req)
		{
			var body = new MemoryStream();
			byte cmd = req[0], status = 0;
			lock (this)
			{
				try { status = Handle(req, new BinaryWriter(body)); }
				catch (Exception) { status = 1; }
				if (status == 0xFF) { cmd = 0xFF; status = 1; }
				if (status != 0) body.SetLength(0);
				var o = new MemoryStream();
				var w = new BinaryWriter(o);
				w.Write(cmd); w.Write(status);
				w.Write(LogicId); w.Write(EditCount);
				w.Write((byte)((Editing ? 1 : 0) | (ForceCount() > 0 ? 2 : 0) | (IOManual ? 4 : 0) | (ErrorBits & 0x18) | (FaultRun ? 0x20 : 0) | (CtrlBits & 0xC0)));
				w.Write((byte)((CanMonitorLogic ? 1 : 0) | (Users.All(u => u.Item3 != 2) ? 2 : 0)));
				w.Write((short)ForceCount());
				body.WriteTo(o);
				w.Write(Sum(o.ToArray(), (int)o.Length));
				w.Write((byte)13); w.Write((byte)10);
				return o.ToArray();
			}
		}

		int ForceCount()
		{
			int n = 0;
			for (int i = 0; i < 2048; i++) for (int v = Force[i]; v != 0; v &= v - 1) n++;
			return n;
		}

		// Writes the reply body; returns the status (0 ok, 14 already editing, 16 no such file, 0xFF unknown).
		byte Handle(byte[] p, BinaryWriter w)
		{
			byte all;
			byte[] chunk;
			switch (p[0])
			{
				case 0x01: case 0x0F: return 0;                                   // EndMonitor; keep-alive, edit check
				case 0x02:                                                        // monitor table: values, then force table
					chunk = Block(Current.Concat(Force).ToArray(), p[1], out all);
					w.Write(all); w.Write(p[1]); w.Write(chunk.Length); w.Write(chunk);
					return 0;
				case 0x03:                                                        // read: size code, count, ticket
				case 0x05:                                                        // write: size code, count, ticket, data
					short count = BitConverter.ToInt16(p, 2);
					byte[] ticket = p.Skip(4).Take(10).ToArray();
					if (p[0] == 0x05) { Access(ticket, p[1], count, p.Skip(14).ToArray()); w.Write(ticket); return 0; }
					w.Write(p[1]); w.Write(count); w.Write(ticket); w.Write(Access(ticket, p[1], count, null));
					return 0;
				case 0x04:                                                        // a device area, in blocks
					int[] area = Area(BitConverter.ToUInt16(p, 1));
					chunk = Block(Current.Skip(area[1]).Take(area[2]).ToArray(), p[3], out all);
					w.Write(BitConverter.ToUInt16(p, 1)); w.Write(all); w.Write(p[3]); w.Write(chunk.Length); w.Write(chunk);
					return 0;
				case 0x06:                                                        // force: device, address, value
					int[] bits = Area(BitConverter.ToUInt16(p, 1));
					int bit = BitConverter.ToUInt16(p, 3) - bits[3];
					if (bits[1] >= 2048 || bit < 0 || bit >= bits[2] * 8 || p[5] > 2) return 1;
					int at = bits[1] * 8 + bit;
					SetBit(Force, at, p[5] != 0);
					if (p[5] != 0) { SetBit(Force, 2048 * 8 + at, p[5] == 1); SetBit(Current, at, p[5] == 1); }
					w.Write(p, 1, 4);
					return 0;
				case 0x07:                                                        // run / step run / stop
					if (p[1] != 0xC0 && p[1] != 0x80 && p[1] != 0x40) return 1;
					CtrlBits = p[1];
					return 0;
				case 0x08:                                                        // start online edit
					if (Editing) return 14;
					Editing = true;
					edit.Clear();
					return 0;
				case 0x09:                                                        // logic data: id, all, block, size, data
					int n = BitConverter.ToInt32(p, 4);
					if (!Editing || n != p.Length - 8 || p[3] < 1 || p[3] > p[2] || p[1] >= EditFiles.Length || EditFiles[p[1]] == null) return 1;
					if (p[3] == 1) edit[p[1]] = new MemoryStream();
					edit[p[1]].Write(p, 8, n);
					if (p[3] == p[2])
					{
						Files[EditFiles[p[1]]] = edit[p[1]].ToArray();
						if (p[1] == 1) { Editing = false; EditCount++; }              // the logic is in: the edit is done
					}
					w.Write(p[2]); w.Write(p[3]);
					return 0;
				case 0x0A:                                                        // cancel online edit
					Editing = false;
					edit.Clear();
					return 0;
				case 0x0C:                                                        // versions
					w.Write((byte)1); w.Write(CpuId); w.Write(VersionNo);
					w.Write(Encoding.ASCII.GetBytes(VersionText.PadRight(8).Substring(0, 8))); w.Write(new byte[10]);
					return 0;
				case 0x0D:                                                        // password: length, password, length, user
					string pw = Encoding.ASCII.GetString(p, 2, p[1]), user = Encoding.ASCII.GetString(p, 3 + p[1], p[2 + p[1]]);
					if (p[1] == 0 && user.Length == 0)
						w.Write((byte)(Users.Count == 0 ? 0 : Users.Any(u => u.Item3 == 2) ? 0x81 : 1));
					else
						w.Write(Users.Where(u => u.Item1 == user && u.Item2 == pw).Select(u => u.Item3).FirstOrDefault());
					return 0;
				case 0x0E:                                                        // file by path, in blocks
					string path = Encoding.ASCII.GetString(p, 1, 128).TrimEnd('\0');
					if (!Files.ContainsKey(path)) return 16;
					return FileBlock(w, Files[path], p[129]);
				case 0x10:                                                        // records by attribute and numbers
					int attr = BitConverter.ToUInt16(p, 1), from = BitConverter.ToUInt16(p, 3), to = BitConverter.ToUInt16(p, 5);
					var recs = new MemoryStream();
					var rw = new BinaryWriter(recs);
					foreach (var r in Records.Where(r => (r.Key >> 16 & 0xFFF0) == attr && (r.Key & 0xFFFF) >= from && (r.Key & 0xFFFF) <= to))
					{
						rw.Write((ushort)0); rw.Write((ushort)(r.Value.Length + 4)); rw.Write(0);   // size: attribute, number and data
						rw.Write((ushort)(r.Key >> 16)); rw.Write((ushort)r.Key); rw.Write(r.Value);
					}
					return FileBlock(w, recs.ToArray(), p[7]);
				default: return 0xFF;
			}
		}

		static int[] Area(int code) { return Areas.First(a => a[0] == code); }

		static byte[] Block(byte[] data, int blk, out byte all)
		{
			all = (byte)Math.Max(1, (data.Length + BlockSize - 1) / BlockSize);
			if (blk < 1 || blk > all) throw new ArgumentOutOfRangeException(nameof(blk));
			return data.Skip((blk - 1) * BlockSize).Take(BlockSize).ToArray();
		}

		static byte FileBlock(BinaryWriter w, byte[] data, byte blk)
		{
			byte[] chunk = Block(data, blk, out byte all);
			w.Write(all); w.Write(data.Length); w.Write(blk); w.Write(chunk.Length); w.Write(chunk);
			return 0;
		}

		static bool GetBit(byte[] t, int at) { return (t[at / 8] >> at % 8 & 1) != 0; }
		static void SetBit(byte[] t, int at, bool on) { if (on) t[at / 8] |= (byte)(1 << at % 8); else t[at / 8] &= (byte)~(1 << at % 8); }

		// Reads (data null) or writes count elements of the variable the ticket names; returns what was read.
		byte[] Access(byte[] t, byte code, int count, byte[] data)
		{
			int area = BitConverter.ToUInt16(t, 2), first = BitConverter.ToUInt16(t, 4), member = t[6], stride = t[7], flag = t[0] & 0x1F;
			int size = code == BIT ? 1 : code == W16 ? 2 : code == W32 ? 4 : code == W64 ? 8 : stride;
			bool bits = member == 0 ? code == BIT : flag != 0;
			bool packed = data == null || data.Length != count || count == 1;   // bits come packed, or one byte each
			byte[] read = new byte[code == BIT ? Math.Max(1, (count + 7) / 8) : count * size];
			for (int i = 0; i < count; i++)
			{
				int e = first + i, elem = area + e * stride, at;
				if (member == 0) at = bits ? area * 8 + e : area + e * size;
				else at = bits ? (elem + stride - 4) * 8 + flag : elem + 4 * (stride == 16 && member >= 6 ? member - 4 : member - 1);
				if (bits && data == null) SetBit(read, i, GetBit(Current, at));
				else if (bits) SetBit(Current, at, packed ? GetBit(data, i) : data[i] != 0);
				else if (data == null) Array.Copy(Current, at, read, i * size, size);
				else Array.Copy(data, i * size, Current, at, size);
			}
			return read;
		}

		public static void Main(string[] args)
		{
			var d = new Device();
			d.Start(args.Length > 0 ? int.Parse(args[0]) : 2121, args.Length > 1 ? int.Parse(args[1]) : 8010);
			Console.WriteLine("MonitorDevice on 127.0.0.1: FTP port {0}, control port {1}. Enter stops it.", d.FtpPort, d.CtrlPort);
			if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
			d.Stop();
		}
	}
}
