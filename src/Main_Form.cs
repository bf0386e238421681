/*
 * Main window: on load it looks for the device and puts serial, firmware and measuring range in
 * the status bar, and the Start button toggles background reading of values. A 200 ms timer copies
 * CFUNC.dev_value into the large label and, when CFUNC.chg_range is raised, rereads device info
 * and the range. Run flag, values and connection state live in static fields of CFUNC, Module1 and
 * CUSB_HID, so the reading thread and the Setup and Status windows all see the same ones.
 */
using System;
using System.Windows.Forms;

namespace TALRITIX;

public partial class Main_Form : Form
{
    internal Label label1;

    internal Button button1;

    internal Button button2;

    internal Button button3;

    internal StatusStrip statusStrip1;

    internal ToolStripStatusLabel toolStripStatusLabel1;

    internal ToolStripStatusLabel toolStripStatusLabel2;

    internal Timer timer1;

    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Used for SearchDev, ReadDevInfo and the read thread; flags such as run are static, so other
    /// CFUNC instances share them.
    /// </summary>
    CFUNC c_func = new CFUNC();

    public Main_Form()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        // timer1 is created inside components, so disposing the form also disposes the timer.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The timer is only configured here; Main_Form_Load enables it.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        label1 = new System.Windows.Forms.Label();
        button1 = new System.Windows.Forms.Button();
        button2 = new System.Windows.Forms.Button();
        button3 = new System.Windows.Forms.Button();
        statusStrip1 = new System.Windows.Forms.StatusStrip();
        toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
        toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
        timer1 = new System.Windows.Forms.Timer(components);
        SuspendLayout();
        label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 36f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        label1.Location = new System.Drawing.Point(12, 20);
        label1.Size = new System.Drawing.Size(400, 70);
        label1.Text = "-";
        label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        button1.Location = new System.Drawing.Point(12, 110);
        button1.Size = new System.Drawing.Size(95, 23);
        button1.Text = "Start";
        button1.Click += new System.EventHandler(button1_Click);
        button2.Location = new System.Drawing.Point(164, 110);
        button2.Size = new System.Drawing.Size(95, 23);
        button2.Text = "Setup";
        button2.Click += new System.EventHandler(button2_Click);
        button3.Location = new System.Drawing.Point(317, 110);
        button3.Size = new System.Drawing.Size(95, 23);
        button3.Text = "Status";
        button3.Click += new System.EventHandler(button3_Click);
        toolStripStatusLabel1.Spring = true;
        toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripStatusLabel1, toolStripStatusLabel2 });
        timer1.Interval = 200;
        timer1.Tick += new System.EventHandler(timer1_Tick);
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(424, 170);
        base.Controls.Add(label1);
        base.Controls.Add(button1);
        base.Controls.Add(button2);
        base.Controls.Add(button3);
        base.Controls.Add(statusStrip1);
        base.MaximizeBox = false;
        base.Name = "Main_Form";
        Text = "TALRITIX";
        base.Load += new System.EventHandler(Main_Form_Load);
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Set-only in effect: true shows the measuring range in the status bar, false clears it.
    /// </summary>
    public bool ShowDevMBStatusBar
    {
        get { return false; }
        set
        {
            if (value)
            {
                toolStripStatusLabel2.Text = "Messbereich " + CFUNC.dev_mb;
            }
            else
            {
                toolStripStatusLabel2.Text = "";
            }
        }
    }

    /// <summary>
    /// Set-only in effect: 0 shows serial number and firmware in the status bar.
    /// </summary>
    public int StatusBarShowSN
    {
        get { return 0; }
        set
        {
            if (value == 0)
            {
                toolStripStatusLabel1.Text = String.Format("SN {0}   FW {1}", CFUNC.dev_sn, CFUNC.dev_fw_ver);
            }
        }
    }

    private void Main_Form_Load(object sender, EventArgs e)
    {
        // Device info and status are shown only for a positive search result; otherwise the status
        // bar shows the not-found message.
        if (c_func.SearchDev() > 0)
        {
            c_func.ReadDevInfo();
            StatusBarShowSN = 0;
            ShowDevMBStatusBar = true;
        }
        else
        {
            toolStripStatusLabel1.Text = "Kein Gerät gefunden";
        }
        // The timer starts even without a device, so the label keeps mirroring dev_value.
        timer1.Enabled = true;
    }

    /// <summary>
    /// Starts the read thread when it is not running, else stops it. Without a device it does
    /// nothing.
    /// </summary>
    public void StartStopValuesFunction(int mode)
    {
        if (!CUSB_HID.connect_dev)
        {
            return;
        }
        if (CFUNC.run == false)
        {
            c_func.StartUSBReadThread();
            CFUNC.run = true;
            button1.Text = "Stop";
        }
        else
        {
            // The thread ends after its current pass.
            Module1.thread_stopping = true;
            // run is cleared at once, so the next click can start a new thread while the old one
            // finishes its pass.
            CFUNC.run = false;
            button1.Text = "Start";
        }
    }

    /// <summary>
    /// Resets the device: mode 1, 2 with TEDS, 4 from CFUNC.ResetDevFunction. Polling is stopped
    /// first so that no value request comes between; the callers restart it.
    /// </summary>
    public void ResetDev(int mode)
    {
        if (CFUNC.run)
        {
            StartStopValuesFunction(0);
        }
        new CUSB_HID().Request(3, (byte)mode);
        // The status bar is refreshed only when ReadDevInfo returns 0; on failure the old text
        // stays.
        if (c_func.ReadDevInfo() == 0)
        {
            StatusBarShowSN = 0;
            ShowDevMBStatusBar = true;
        }
    }

    private void button1_Click(object sender, EventArgs e)
    {
        StartStopValuesFunction(0);
    }

    private void button2_Click(object sender, EventArgs e)
    {
        // setup_mode is set before setup_Form is created, so the new form already sees it as true.
        Module1.setup_mode = true;
        new setup_Form().Show();
    }

    private void button3_Click(object sender, EventArgs e)
    {
        new status_Form().Show();
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
        // The label can lag the value by up to one 200 ms tick.
        label1.Text = CFUNC.dev_value;
        if (CFUNC.chg_range)
        {
            // The flag is cleared before the reread, so a change flagged during the reread is
            // picked up on the next tick instead of being lost.
            CFUNC.chg_range = false;
            c_func.ReadDevInfo();
            c_func.ShowDevMB(true);
        }
    }
}
