using Microsoft.VisualBasic;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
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
        public void ResetDevFunction(byte mode)
        {
            // This creates a new, unshown form rather than using the open one; only mode 4
            // triggers a reset.
            Main_Form tt = new Main_Form();
            if (mode == 4)
            {
                tt.ResetDev(4);
            }
       }
        public int StartUSBReadThread()
        {
            
            // The new thread runs on a separate CFUNC instance, so this object's trd stays null
            // and its AbortUSBReadThread cannot stop that thread.
            CFUNC c_func = new CFUNC();
            //Create an instance of the delegate and point it to USBThreadTask
            ThreadStart job = new ThreadStart(c_func.USBThreadTask);
           
            //Create a thread object that has the above delegate as its parameter
            c_func.trd = new Thread(job);
            // A background thread does not keep the process alive after the main form closes.
            c_func.trd.IsBackground = true;
            // The counter only gives each read thread a distinct name, such as "Thread 3" on the
            // third start.
            Module1.pj = Module1.pj + 1;
            c_func.trd.Name = "Thread " + string.Format("{0:d}", Module1.pj);
            int threadId = c_func.trd.ManagedThreadId;
            
            c_func.trd.Start();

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
            System.Threading.ThreadState iknow = (System.Threading.ThreadState)this.trd.ThreadState;
            string state = iknow.ToString();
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
        
        public void ShowDevMB([MarshalAs(UnmanagedType.U1)] Boolean mode)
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
