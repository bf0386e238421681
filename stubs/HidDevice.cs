// Stand-in for the measuring device on USB together with the system's HID driver. The real
// device is not on this machine; this class answers the program's six commands from its own
// state so that the program can run. The environment variable TALRITIX_DEVICE picks the model:
// unset = "1", "7" = model 7, "1,1" = model 1 variant 1, "1,0,1" = with TEDS chip,
// "none" = no device is found.
using System;
using System.Collections.Generic;

namespace TALRITIX
{
	class HidDevice
	{
		public const ushort VendorId = 0x16D0;
		public const ushort ProductId = 0x0A4C;

		static HidDevice plugged;

		readonly string spec;
		readonly byte model, variant, teds;
		readonly List<int[]> ranges = new List<int[]>();
		int range;
		byte sticky;
		readonly int start = Environment.TickCount;

		HidDevice(string spec)
		{
			this.spec = spec;
			string[] p = spec.Split(',');
			model = Byte.Parse(p[0]);
			variant = p.Length > 1 ? Byte.Parse(p[1]) : (byte)0;
			teds = p.Length > 2 ? Byte.Parse(p[2]) : (byte)0;
			ranges.Add(Factory());
		}

		/// <summary>
		/// The device with these ids, or null. The same device stays plugged in until
		/// TALRITIX_DEVICE names another one.
		/// </summary>
		public static HidDevice Find(ushort vendorId, ushort productId)
		{
			string spec = Environment.GetEnvironmentVariable("TALRITIX_DEVICE") ?? "1";
			if (spec == "none" || vendorId != VendorId || productId != ProductId)
				return null;
			if (plugged == null || plugged.spec != spec)
				plugged = new HidDevice(spec);
			return plugged;
		}

		static int[] Factory()
		{
			int[] r = new int[31];
			r[0] = 1000; r[1] = 1; r[3] = 110; r[4] = 10;
			r[5] = 1; r[6] = 1; r[7] = 1 << 1; r[8] = 1 << 1;
			r[9] = 'U' | 'S' << 8 | 'E' << 16 | 'R' << 24;
			r[10] = 100000;
			for (int i = 0; i < 6; i++)
			{
				r[11 + i] = i * 20;
				r[17 + i] = i * 200000;
			}
			r[23] = 2048; r[26] = 2; r[27] = 1; r[30] = 20000;
			return r;
		}

		// The caller (CUSB_HID) serialises the requests.
		public byte[] Request(byte[] report)
		{
			int[] rec = ranges[range];
			switch (report[0])
			{
				case 1:
					byte[] info = { 1, model, variant, teds, (byte)range, (byte)ranges.Count, 0, 0, 0, 0, 2, 5 };
					BitConverter.GetBytes(4711000u + model).CopyTo(info, 6);
					return info;
				case 2:
					return Value(rec);
				case 3:
					sticky = 0;
					return new byte[] { 3, report[1] };
				case 4:
					byte[] ee = new byte[1 + 4 * rec.Length];
					ee[0] = 4;
					for (int i = 0; i < rec.Length; i++)
						BitConverter.GetBytes(rec[i]).CopyTo(ee, 1 + 4 * i);
					return ee;
				case 5:
					range = (range + 1) % ranges.Count;
					sticky = 0x40;
					return new byte[] { 5 };
				case 6:
					ranges.Add(Factory());
					range = ranges.Count - 1;
					sticky = 0x40;
					return new byte[] { 6 };
			}
			return new byte[] { report[0] };
		}

		// A triangle wave with a period of 20 s from -120 % up to +120 % of the nominal and back.
		byte[] Value(int[] rec)
		{
			double nominal = rec[0] * Math.Pow(10, rec[1]);
			int t = (Environment.TickCount - start) % 20000;
			double x = t < 10000 ? t / 10000.0 : (20000 - t) / 10000.0;
			int val = (int)Math.Round(nominal * (-1.2 + 2.4 * x));
			byte status = sticky;
			if (val > nominal * rec[3] / 100)
				status |= 0x08;
			if (val < -nominal * rec[4] / 100)
				status |= 0x10;
			sticky = 0;
			byte[] a = { 2, status, 0, 0, 0, 0, (byte)rec[1] };
			BitConverter.GetBytes(val).CopyTo(a, 2);
			return a;
		}
	}
}
