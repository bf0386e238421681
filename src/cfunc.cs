using Microsoft.VisualBasic;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ZedGraph;

namespace TALRITIX
{
    partial class CFUNC
    {
        public static string dev_name = "";
        public static string dev_fw_ver = "";
        public static string dev_fw_date = "";
        public static string dev_sn = "";
        public static string dev_mb = "";
        public static string dev_value = "";
        public static string dev_hw = "";
        public static string teds_status_string = "";
        public static string teds_sn_string = "";
        public static string passwd_code = "";

        public static int fw_ver_num;
        public static int hw = 0;
        public static byte hw_variante = 0;
        public static int teds_ic = 0;
        public static bool run = false;
        public static byte dev_status = 0;
        public static bool chg_unit = false;
        public static bool chg_range = false;
        public Thread trd;
        delegate void USBThreadStopDelegate();
        USBThreadStopDelegate myUSBThreadStopDelegate;

        public static StreamWriter log_fd = null;
        CUSB_HID c_hid = new CUSB_HID();

        public CFUNC()
        {
            //Create an instance of the delegate and point it to AbortUSBReadThread
            myUSBThreadStopDelegate = new USBThreadStopDelegate(AbortUSBReadThread);
        }

        public int SearchDev()
        {
            int result = c_hid.SearchDevices();
            return result;
        }

        /// <summary>
        /// Reads model, variant, TEDS, measuring range, serial number and firmware. Returns 0 on
        /// success and 1 without a device.
        /// </summary>
        public int ReadDevInfo()
        {
            byte[] a = c_hid.Request(1);
            if (a == null)
            {
                return 1;
            }
            Module1.device = a[1];
            hw_variante = a[2];
            Module1.ae703_pm = (Module1.device == 1u && hw_variante == 1);
            teds_ic = a[3];
            Module1.teds_active = (teds_ic == 1);
            dev_mb = string.Format("{0:d}/{1:d}", a[4] + 1, a[5]);
            dev_sn = string.Format("{0:d}", BitConverter.ToUInt32(a, 6));
            dev_fw_ver = string.Format("{0:d}.{1:d2}", a[10], a[11]);
            fw_ver_num = a[10] * 100 + a[11];
            return 0;
        }

        /// <summary>
        /// The read thread. It waits before its first request and checks thread_stopping only at
        /// the end of a pass, because StartUSBReadThread clears the flag after Start.
        /// </summary>
        public void USBThreadTask()
        {
            do
            {
                Module1.Sleep(200);
                byte[] a = c_hid.Request(2);
                if (a != null)
                {
                    dev_status = a[1];
                    int dec = a[6];
                    dev_value = string.Format("{0:f" + string.Format("{0:d}", dec) + "}", BitConverter.ToInt32(a, 2) / Math.Pow(10, dec));
                    // The flags stay set until the main form has handled them.
                    if ((dev_status & 0x20) == 0x20)
                    {
                        chg_unit = true;
                    }
                    if ((dev_status & 0x40) == 0x40)
                    {
                        chg_range = true;
                    }
                }
            } while (!Module1.thread_stopping);
        }
        public void ResetDevFunction(byte mode)
        {
            // This creates a new, unshown form rather than using the open one; only mode 4
            // triggers a reset.
            Main_Form frm = new Main_Form();
            if (mode == 4)
            {
                frm.ResetDev(4);
            }
       }
        public int StartUSBReadThread()
        {
            
            // The thread runs on this instance, so that AbortUSBReadThread can stop it through trd.
            //Create an instance of the delegate and point it to USBThreadTask
            ThreadStart job = new ThreadStart(USBThreadTask);
           
            //Create a thread object that has the above delegate as its parameter
            trd = new Thread(job);
            // A background thread does not keep the process alive after the main form closes.
            trd.IsBackground = true;
            // The counter only gives each read thread a distinct name, such as "Thread 3" on the
            // third start.
            Module1.pj = Module1.pj + 1;
            trd.Name = "Thread " + string.Format("{0:d}", Module1.pj);
            
            trd.Start();

            // These flags are set after Start, so the new thread may briefly see the previous
            // state.
            Module1.thread_state = Module1.RESET;
            Module1.thread_stopping = false;
            return 0;
        }

        public int SuspendUSBReadThread()
        {
            // Reads the state without changing it; despite the name, the thread is never
            // suspended.
            System.Threading.ThreadState threadState = this.trd.ThreadState;
            string state = threadState.ToString();
            int threadId = this.trd.ManagedThreadId;
           
            return 0;
        }

        public void AbortUSBReadThread()
        {
            // The state is marked idle before the abort so other code does not treat the thread as
            // running.
            Module1.thread_state = Module1.IDLE;
            this.trd.Abort();
           

        }
        public void InvokeAbortUSBReadThread()
        {
        }
        
        public void ShowDevMB(Boolean mode)
        {
            Main_Form frm;
            // The open form is looked up by name; if it is not open, frm is null and the exception
            // is swallowed.
            frm = ((Main_Form)Application.OpenForms["Main_Form"]);
            try
            {
                frm.ShowDevMBStatusBar = mode;
            }
            catch (Exception)
            {
            }
        }
    }
}
