using System;

namespace TALRITIX
{
	/// <summary>
	/// The measuring device on USB. Each CFUNC has its own CUSB_HID, but there is only one
	/// device, so the device and its lock are static.
	/// </summary>
	class CUSB_HID
	{
		const ushort VENDOR_ID = 0x16D0;
		const ushort PRODUCT_ID = 0x0A4C;

		public static bool connect_dev = false;
		static HidDevice dev = null;
		static readonly object dev_lock = new object();

		/// <summary>
		/// Returns the number of devices found, 0 or 1.
		/// </summary>
		public int SearchDevices()
		{
			lock (dev_lock)
			{
				dev = HidDevice.Find(VENDOR_ID, PRODUCT_ID);
				connect_dev = dev != null;
			}
			return connect_dev ? 1 : 0;
		}

		/// <summary>
		/// Sends one request report and returns the answer, whose byte 0 echoes the command, or
		/// null without a device. The lock keeps the read thread and the UI thread from mixing
		/// their requests.
		/// </summary>
		public byte[] Request(params byte[] report)
		{
			lock (dev_lock)
			{
				if (dev == null)
					return null;
				return dev.Request(report);
			}
		}
	}
}
