/*
 * Drives Main_Form, status_Form and the read thread through App.Start, whose argument picks the
 * device the run sees: "none" for no device, "1,0" for one freshly plugged in, a number for that
 * model. Assertions read CFUNC's static fields, so state carries from one step to the next.
 * App.Until polls a condition for up to the given number of milliseconds.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using TALRITIX;
using Xunit;

public class MainTests
{
	[Fact]
	public void Start_ShowsSerialFirmwareAndRange()
	{
		Main_Form m = App.Start("7");

		// The model comes from the start argument, and the serial 4711007 ends in it.
		Assert.Equal(7u, Module1.device);
		Assert.Equal("SN 4711007   FW 2.05", m.toolStripStatusLabel1.Text);
		Assert.Equal("Messbereich 1/1", m.toolStripStatusLabel2.Text);
	}

	[Fact]
	public void Start_WithoutDevice_SaysSoAndDoesNotPoll()
	{
		Main_Form m = App.Start("none");

		Assert.Equal("Kein Gerät gefunden", m.toolStripStatusLabel1.Text);
		// 1 is the failure value; ResetDev refreshes the status bar only on 0.
		Assert.Equal(1, new CFUNC().ReadDevInfo());
		// Without a connection StartStopValuesFunction returns early, so run stays false.
		m.button1.PerformClick();
		Assert.False(CFUNC.run);
	}

	[Fact]
	public void StartStop_ValueAndStatusFollowTheDeviceUntilStopped()
	{
		// A device plugged in anew starts its wave at -120 %, below the under limit of -10 %.
		Main_Form m = App.Start("1,0");
		m.button1.PerformClick();
		Assert.True(CFUNC.run);

		Assert.True(App.Until(() => CFUNC.dev_value != "", 2000));
		Assert.True(double.Parse(CFUNC.dev_value) < -1000);
		// 0x10 is the status while the value is under the limit; it clears once the wave climbs,
		// which can take up to 7 s.
		Assert.Equal(0x10, CFUNC.dev_status);
		Assert.True(App.Until(() => CFUNC.dev_status == 0, 7000));
		Assert.True(double.Parse(CFUNC.dev_value) > -100);
		Assert.True(App.Until(() => m.label1.Text != "" && double.Parse(m.label1.Text) > -100, 1000));

		m.button1.PerformClick();
		Assert.False(CFUNC.run);
		// A condition that is never true turns Until into a plain 400 ms wait; after that the
		// value must not change for another 600 ms.
		App.Until(() => false, 400);
		string last = CFUNC.dev_value;
		App.Until(() => false, 600);
		Assert.Equal(last, CFUNC.dev_value);

		// The CFUNC that starts the thread can abort it.
		CFUNC c = new CFUNC();
		c.StartUSBReadThread();
		c.AbortUSBReadThread();
		Assert.True(c.trd.Join(2000));
	}

	static status_Form OpenStatus(Main_Form m)
	{
		m.button3.PerformClick();
		// Application.OpenForms is looked up by the form's Name.
		return (status_Form)Application.OpenForms["status_Form"];
	}

	static CheckBox Box(Form f, int n)
	{
		return (CheckBox)f.Controls["checkBox" + n];
	}

	[Fact]
	public void Status_BoxesFollowTheStatusByte()
	{
		Main_Form m = App.Start("1");
		// 0x05 sets bits 0 and 2 and 0x88 sets bits 3 and 7, which show in checkBox1/3 and
		// checkBox4/8: box n shows bit n-1.
		CFUNC.dev_status = 0x05;
		status_Form s = OpenStatus(m);

		Assert.Equal("0x05", s.Controls["label2"].Text);
		Assert.True(Box(s, 1).Checked);
		Assert.False(Box(s, 2).Checked);
		Assert.True(Box(s, 3).Checked);

		CFUNC.dev_status = 0x88;
		// The open form picks up the later change by itself within 1.5 s.
		Assert.True(App.Until(() => s.Controls["label2"].Text == "0x88", 1500));
		Assert.False(Box(s, 1).Checked);
		Assert.True(Box(s, 4).Checked);
		Assert.True(Box(s, 8).Checked);
	}

	[Theory]
	[InlineData("3", "Bit 0 - LowBat", "Bit 6 - Min", false)]
	[InlineData("4", "Bit 0 - ", "Bit 6 - Min", false)]
	[InlineData("7", "Bit 0 - ", "Bit 6 - Range changed", true)]
	public void Status_TextsDependOnTheModel(string device, string bit0, string bit6, bool bit7Enabled)
	{
		status_Form s = OpenStatus(App.Start(device));

		Assert.Equal(bit0, Box(s, 1).Text);
		Assert.Equal(bit6, Box(s, 7).Text);
		Assert.Equal(bit7Enabled, Box(s, 8).Enabled);
	}

	[Fact]
	public void Status_LanguageFollowsTheUICulture()
	{
		Main_Form m = App.Start("1");
		Assert.Equal("Gerät - Status", OpenStatus(m).Controls["label1"].Text);

		// The culture is set before the second form is created and is never restored, so it stays
		// for later code on this thread.
		Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
		status_Form s = new status_Form();
		s.Show();
		Assert.Equal("Device status", s.Controls["label1"].Text);
		Assert.Equal("Close", s.Controls["button1"].Text);
	}
}
