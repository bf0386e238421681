using System;
using System.Threading;

namespace TALRITIX
{
	/// <summary>
	/// The program's global state, shared by the forms, CFUNC and the read thread.
	/// </summary>
	static class Module1
	{
		// Device models that count digits before the decimal point (CMISC.GetVorkomma).
		public const uint UIR120_420 = 4;
		public const uint UIR120_20 = 5;
		public const uint UI1 = 6;

		// Values of thread_state.
		public const int RESET = 1;
		public const int IDLE = 0;

		// ADC counts for a sensor signal of 1 mV/V.
		public const int ADC_MVV = 500000;

		public static uint device = 0;
		public static bool ae703_pm = false;
		public static bool teds_active = false;

		public static int pj = 0;
		public static int thread_state = IDLE;
		// Written by the UI thread and read by the read thread.
		public static volatile bool thread_stopping = false;

		public static bool read_setup_temp = false;
		public static bool setup_mode = false;
		public static bool set_digits = false;
		public static int last_val = 0;
		public static bool change_last_calib = false;
		// Nothing in the program enters supervisor mode.
		public static bool supervisor = false;
		public static int bits_nUD2 = 0;

		// The setup record in the order of the device's EEPROM and the setup file.
		public static int[] setup = new int[31];
		public static string setup_file = "setup.txt";
		public static double st_factor = 1;
		public static byte[] ba66x_eeprom = new byte[0];

		public static void Sleep(int ms)
		{
			Thread.Sleep(ms);
		}
	}
}
