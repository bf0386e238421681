/*
 * Shows a device status byte as eight check boxes and a hex label, and re-reads it once a second.
 * On load, the check box labels are set from Module1.device, English texts replace the German
 * designer texts when needed, and the timer is started. Each tick, or a click on the hidden
 * refresh button, calls SetStatusMask, which reads CFUNC.dev_status and sets one box per bit. The
 * close button stops the timer before closing the form.
 */
using System;
using System.Windows.Forms;

namespace TALRITIX;

public partial class status_Form : Form
{
    private Button button1;

    private Label label1;

    private CheckBox checkBox1;

    private CheckBox checkBox2;

    private CheckBox checkBox3;

    private CheckBox checkBox4;

    private CheckBox checkBox5;

    private CheckBox checkBox6;

    private CheckBox checkBox7;

    private CheckBox checkBox8;

    private Label label2;

    private Button button2;

    /// <summary>
    /// Created with the components container, so disposing components also disposes this timer.
    /// </summary>
    private Timer timer1;

    private System.ComponentModel.IContainer components;

    public status_Form()
    {
        // If InitializeComponent throws, the finally block disposes the partly built form before
        // the exception propagates.
        bool initialized = false;
        try
        {
            InitializeComponent();
            initialized = true;
        }
        finally
        {
            if (!initialized)
            {
                base.Dispose(true);
            }
        }
    }

    private void DisposeComponents()
    {
        if (components != null)
        {
            components.Dispose();
        }
    }

    [System.Diagnostics.DebuggerNonUserCode]
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The finally block ensures base.Dispose(true) still runs if disposing the components
            // throws. The return skips base.Dispose(false), which runs only when disposing is
            // false.
            try
            {
                DisposeComponents();
                return;
            }
            finally
            {
                base.Dispose(true);
            }
        }
        base.Dispose(false);
    }

    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        button1 = new System.Windows.Forms.Button();
        label1 = new System.Windows.Forms.Label();
        checkBox1 = new System.Windows.Forms.CheckBox();
        checkBox2 = new System.Windows.Forms.CheckBox();
        checkBox3 = new System.Windows.Forms.CheckBox();
        checkBox4 = new System.Windows.Forms.CheckBox();
        checkBox5 = new System.Windows.Forms.CheckBox();
        checkBox6 = new System.Windows.Forms.CheckBox();
        checkBox7 = new System.Windows.Forms.CheckBox();
        checkBox8 = new System.Windows.Forms.CheckBox();
        label2 = new System.Windows.Forms.Label();
        button2 = new System.Windows.Forms.Button();
        timer1 = new System.Windows.Forms.Timer(components);
        SuspendLayout();
        button1.Location = new System.Drawing.Point(169, 373);
        button1.Name = "button1";
        button1.Size = new System.Drawing.Size(95, 22);
        button1.TabIndex = 0;
        button1.Text = "Beenden";
        button1.UseVisualStyleBackColor = true;
        button1.Click += new System.EventHandler(button1_Click);
        label1.AutoSize = true;
        label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        label1.Location = new System.Drawing.Point(19, 16);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(102, 16);
        label1.TabIndex = 1;
        label1.Text = "Gerät - Status";
        checkBox1.AutoSize = true;
        checkBox1.Location = new System.Drawing.Point(22, 67);
        checkBox1.Name = "checkBox1";
        checkBox1.Size = new System.Drawing.Size(101, 17);
        checkBox1.TabIndex = 2;
        checkBox1.Text = "Byte 0 - LowBat";
        checkBox1.UseVisualStyleBackColor = true;
        checkBox2.AutoSize = true;
        checkBox2.Location = new System.Drawing.Point(22, 100);
        checkBox2.Name = "checkBox2";
        checkBox2.Size = new System.Drawing.Size(114, 17);
        checkBox2.TabIndex = 3;
        checkBox2.Text = "Byte 1 - Null/Netto";
        checkBox2.UseVisualStyleBackColor = true;
        checkBox3.AutoSize = true;
        checkBox3.Location = new System.Drawing.Point(22, 136);
        checkBox3.Name = "checkBox3";
        checkBox3.Size = new System.Drawing.Size(87, 17);
        checkBox3.TabIndex = 5;
        checkBox3.Text = "Byte 2 - Tara";
        checkBox3.UseVisualStyleBackColor = true;
        checkBox4.AutoSize = true;
        checkBox4.Location = new System.Drawing.Point(22, 171);
        checkBox4.Name = "checkBox4";
        checkBox4.Size = new System.Drawing.Size(108, 17);
        checkBox4.TabIndex = 4;
        checkBox4.Text = "Byte 3 - Overload";
        checkBox4.UseVisualStyleBackColor = true;
        checkBox5.AutoSize = true;
        checkBox5.Location = new System.Drawing.Point(22, 206);
        checkBox5.Name = "checkBox5";
        checkBox5.Size = new System.Drawing.Size(114, 17);
        checkBox5.TabIndex = 9;
        checkBox5.Text = "Byte 4 - Underload";
        checkBox5.UseVisualStyleBackColor = true;
        checkBox6.AutoSize = true;
        checkBox6.Location = new System.Drawing.Point(22, 242);
        checkBox6.Name = "checkBox6";
        checkBox6.Size = new System.Drawing.Size(129, 17);
        checkBox6.TabIndex = 8;
        checkBox6.Text = "Byte 5 - Unit changed";
        checkBox6.UseVisualStyleBackColor = true;
        checkBox7.AutoSize = true;
        checkBox7.Location = new System.Drawing.Point(22, 275);
        checkBox7.Name = "checkBox7";
        checkBox7.Size = new System.Drawing.Size(142, 17);
        checkBox7.TabIndex = 7;
        checkBox7.Text = "Byte 6 - Range changed";
        checkBox7.UseVisualStyleBackColor = true;
        checkBox8.AutoSize = true;
        checkBox8.Location = new System.Drawing.Point(22, 310);
        checkBox8.Name = "checkBox8";
        checkBox8.Size = new System.Drawing.Size(133, 17);
        checkBox8.TabIndex = 6;
        checkBox8.Text = "Byte 7 - ADC-Overload";
        checkBox8.UseVisualStyleBackColor = true;
        label2.AutoSize = true;
        label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        label2.Location = new System.Drawing.Point(145, 16);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(12, 16);
        label2.TabIndex = 10;
        label2.Text = ".";
        button2.Location = new System.Drawing.Point(22, 373);
        button2.Name = "button2";
        button2.Size = new System.Drawing.Size(95, 22);
        button2.TabIndex = 11;
        button2.Text = "Aktualisieren";
        button2.UseVisualStyleBackColor = true;
        button2.Visible = false;
        button2.Click += new System.EventHandler(button2_Click);
        timer1.Interval = 1000;
        timer1.Tick += new System.EventHandler(timer1_Tick);
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(288, 407);
        base.Controls.Add(button2);
        base.Controls.Add(label2);
        base.Controls.Add(checkBox5);
        base.Controls.Add(checkBox6);
        base.Controls.Add(checkBox7);
        base.Controls.Add(checkBox8);
        base.Controls.Add(checkBox3);
        base.Controls.Add(checkBox4);
        base.Controls.Add(checkBox2);
        base.Controls.Add(checkBox1);
        base.Controls.Add(label1);
        base.Controls.Add(button1);
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "status_Form";
        Text = "status_Form";
        base.Load += new System.EventHandler(status_Form_Load);
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Bits 0 to 7 map to checkBox1 to checkBox8 in order. For example, status 0x05 shows "0x05",
    /// checks checkBox1 and checkBox3, and clears the other six.
    /// </summary>
    public void SetStatusMask()
    {
        byte b = CFUNC.dev_status;
        // X2 pads to two uppercase hex digits, so 10 shows as "0x0A".
        label2.Text = $"0x{b:X2}";
        if ((b & 1) == 1)
        {
            checkBox1.Checked = true;
        }
        else
        {
            checkBox1.Checked = false;
        }
        if ((b & 2) == 2)
        {
            checkBox2.Checked = true;
        }
        else
        {
            checkBox2.Checked = false;
        }
        if ((b & 4) == 4)
        {
            checkBox3.Checked = true;
        }
        else
        {
            checkBox3.Checked = false;
        }
        if ((b & 8) == 8)
        {
            checkBox4.Checked = true;
        }
        else
        {
            checkBox4.Checked = false;
        }
        if ((b & 0x10) == 16)
        {
            checkBox5.Checked = true;
        }
        else
        {
            checkBox5.Checked = false;
        }
        if ((b & 0x20) == 32)
        {
            checkBox6.Checked = true;
        }
        else
        {
            checkBox6.Checked = false;
        }
        if ((b & 0x40) == 64)
        {
            checkBox7.Checked = true;
        }
        else
        {
            checkBox7.Checked = false;
        }
        if ((b & 0x80) == 128)
        {
            checkBox8.Checked = true;
        }
        else
        {
            checkBox8.Checked = false;
        }
        // Repaints the form immediately instead of waiting for the next paint message.
        Refresh();
    }

    private void status_Form_Load(object sender, EventArgs e)
    {
        // Device 3 keeps LowBat on bit 0. Devices 3 and 10 and the UIR120/UI1 group label bits 5
        // and 6 as Max and Min and disable checkBox8. The default case restores those labels and
        // re-enables checkBox8.
        switch (Module1.device)
        {
            case 3u:
                checkBox1.Text = "Bit 0 - LowBat";
                checkBox6.Text = "Bit 5 - Max";
                checkBox7.Text = "Bit 6 - Min";
                checkBox8.Text = "Bit 7 - ";
                checkBox8.Enabled = false;
                break;
            case Module1.UIR120_420:
            case Module1.UIR120_20:
            case Module1.UI1:
            case 10u:
                checkBox1.Text = "Bit 0 - ";
                checkBox6.Text = "Bit 5 - Max";
                checkBox7.Text = "Bit 6 - Min";
                checkBox8.Text = "Bit 7 - ";
                checkBox8.Enabled = false;
                break;
            default:
                checkBox1.Text = "Bit 0 - ";
                checkBox6.Text = "Bit 5 - Unit changed";
                checkBox7.Text = "Bit 6 - Range changed";
                checkBox8.Text = "Bit 7 - ADC-Overload";
                checkBox8.Enabled = true;
                break;
        }
        // Runs after the switch, so the device-specific labels are kept; it changes only label1
        // and the two buttons.
        ChangeLanguage();
        timer1.Enabled = true;
        // The first tick fires only after 1000 ms, so this call fills in the form at once.
        SetStatusMask();
    }

    /// <summary>
    /// The designer texts are German; any other UI language gets English ones.
    /// </summary>
    private void ChangeLanguage()
    {
        // Compares only the two-letter language code, so every German culture keeps the designer
        // texts.
        if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName != "de")
        {
            label1.Text = "Device status";
            button1.Text = "Close";
            button2.Text = "Refresh";
        }
    }

    private void button1_Click(object sender, EventArgs e)
    {
        // Stops the timer first so that no tick calls SetStatusMask while the form is closing.
        timer1.Enabled = false;
        Close();
    }

    /// <summary>
    /// Same refresh as a timer tick; the button is created with Visible set to false.
    /// </summary>
    private void button2_Click(object sender, EventArgs e)
    {
        SetStatusMask();
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
        SetStatusMask();
    }
}
