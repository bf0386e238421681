/*
 * Works setup_Form through its controls as a user would: typing into boxes, choosing combo
 * entries, clicking the read, save, load, reset and range buttons, and raising Leave, KeyDown and
 * DoubleClick through App.Raise where setting a property fires no event. Expected numbers use a
 * comma as decimal separator. Module1 fields such as device, supervisor and setup_file are static,
 * so tests change them mid-run to reach model-specific branches without reopening the form, and
 * those values stay for later tests.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TALRITIX;
using Xunit;

public class SetupTests
{
	/// <summary>
	/// The setup dialog as the main window's Setup button opens it.
	/// </summary>
	static setup_Form Open(string device)
	{
		return App.Setup(App.Start(device));
	}

	/// <summary>
	/// Copies the combo entries into an array so a whole list can be compared in one Assert.Equal;
	/// the copy fails if an entry is not a string.
	/// </summary>
	static string[] Items(ComboBox c)
	{
		string[] s = new string[c.Items.Count];
		c.Items.CopyTo(s, 0);
		return s;
	}

	[Fact]
	public void Nominal_ShowsDisplayValueAndLimits()
	{
		setup_Form s = Open("2");
		// With nominal 1000 and two decimals, an upper limit of 110 % gives 1000 × 1.1 = 1100,00
		// and a lower limit of 10 % gives -100,00; textBox31 mirrors the decimal count.
		s.textBox32.Text = "1000";
		s.comboBox4.SelectedIndex = 2;
		s.textBox30.Text = "110";
		s.textBox29.Text = "10";

		Assert.Equal("1000,00", s.textBox75.Text);
		Assert.Equal("1100,00", s.textBox76.Text);
		Assert.Equal("-100,00", s.textBox77.Text);
		Assert.Equal("2", s.textBox31.Text);

		// A character that is not a digit empties the whole box.
		s.textBox30.Text = "1x";
		Assert.Equal("", s.textBox30.Text);
		s.textBox32.Text = "12a";
		Assert.Equal("", s.textBox32.Text);
	}

	[Theory]
	[InlineData(1u, "5", 5)]
	[InlineData(7u, "1000", 2)]
	[InlineData(1u, "-500", 3)]     // the sign is no digit
	[InlineData(2u, "1000", 3)]
	[InlineData(3u, "1000", 0)]
	public void Nominal_DecimalsListDependsOnDeviceAndDigits(uint device, string nominal, int count)
	{
		setup_Form s = Open("1");
		// The device is changed after the form is open; setting textBox32 afterwards rebuilds the
		// list for it.
		Module1.device = device;
		s.textBox32.Text = nominal;

		Assert.Equal(count, s.comboBox4.Items.Count);
	}

	[Fact]
	public void Step_ListFollowsDecimalsAndSetsBoxesAndFactor()
	{
		setup_Form s = Open("1");
		s.textBox32.Text = "5";
		s.comboBox4.SelectedIndex = 2;
		// With two decimals the steps run 1-2-5 from 0.01 up to 1.
		Assert.Equal(new[] { "0.01", "0.02", "0.05", "0.1", "0.2", "0.5", "1" }, Items(s.comboBox10));

		s.comboBox10.SelectedIndex = 2;
		// Entry 2 (0.05) becomes the factor and checks only checkBox4 of the three boxes.
		Assert.Equal(0.05, Module1.st_factor);
		Assert.False(s.checkBox5.Checked);
		Assert.True(s.checkBox4.Checked);
		Assert.False(s.checkBox3.Checked);

		// Another decimal count keeps the position in the shifted list.
		s.comboBox4.SelectedIndex = 3;
		Assert.Equal(2, s.comboBox10.SelectedIndex);
		// Three decimals shift every step down tenfold, so index 2 now means 0.005.
		Assert.Equal(0.005, Module1.st_factor);

		s.comboBox10.SelectedIndex = 6;
		Assert.True(s.checkBox5.Checked && s.checkBox4.Checked && s.checkBox3.Checked);
	}

	[Fact]
	public void Units_UnscaledAndUserUnitLockTheBoxes()
	{
		setup_Form s = Open("1");

		// Entry 8 checks and locks checkBox28 and disables checkBox21.
		s.comboBox1.SelectedIndex = 8;
		Assert.True(s.checkBox28.Checked);
		Assert.False(s.checkBox28.Enabled);
		Assert.False(s.checkBox21.Enabled);

		s.comboBox1.SelectedIndex = 0;
		// Entry 0 resets the factor box to 1,00000 and locks it, hides label24 and checks
		// checkBox20.
		Assert.Equal("1,00000", s.textBox23.Text);
		Assert.False(s.textBox23.Enabled);
		Assert.False(s.label24.Visible);
		Assert.True(s.checkBox20.Checked);
		Assert.True(s.checkBox28.Enabled);

		s.comboBox1.SelectedIndex = 2;
		Assert.True(s.textBox23.Enabled);
		Assert.True(s.checkBox21.Enabled);
		Assert.Equal("USER, kN, mV/V", s.label153.Text);

		// The unscaled unit picked in comboBox201 leaves comboBox1's box cleared.
		s.comboBox201.SelectedIndex = 8;
		Assert.False(s.checkBox22.Checked);
	}

	[Fact]
	public void Units_AE703GroupsFollowComboBox201()
	{
		// The second start field sets Module1.ae703_pm.
		setup_Form s = Open("1,1");
		Assert.True(Module1.ae703_pm);

		s.comboBox201.SelectedIndex = 9;
		Assert.True(s.checkBox229.Checked);
		Assert.False(s.checkBox221.Enabled);

		s.comboBox201.SelectedIndex = 2;
		Assert.True(s.checkBox222.Checked);
		// Moving to entry 2 clears and disables checkBox229, which entry 9 had checked.
		Assert.False(s.checkBox229.Enabled);
		Assert.False(s.checkBox229.Checked);

		s.comboBox201.SelectedIndex = 0;
		s.comboBox201.SelectedIndex = 8;
		Assert.False(s.textBox23.Enabled);
		Assert.True(s.checkBox228.Checked);
		Assert.False(s.checkBox222.Enabled);
		Assert.False(s.checkBox228.Enabled);

		s.comboBox201.SelectedIndex = 14;
		Assert.True(s.checkBox234.Checked);
		Assert.Equal("mV/V, Ncm", s.label153.Text);
	}

	[Fact]
	public void Units_UserUnitIsPaddedAndShownWithTheNominal()
	{
		setup_Form s = Open("2");
		s.textBox32.Text = "1000";
		s.comboBox4.SelectedIndex = 2;
		s.textBox24.Text = "USER";
		s.textBox23.Text = "2,5";
		s.comboBox1.SelectedIndex = 1;
		// 1000,00 N at a factor of 2,5 shows as 1000 × 2.5 = 2500,00 in the user unit.
		Assert.Equal("1000,00 N = 2500,00 USER", s.label24.Text);

		s.textBox24.Text = "AB";
		// Leave is raised by hand because setting Text moves no focus; a two-letter unit is padded
		// with spaces to four characters and copied to combo entry 0, checkBox20 and label24.
		App.Raise(s.textBox24, "OnLeave", EventArgs.Empty);
		Assert.Equal("AB  ", s.textBox24.Text);
		Assert.Equal("AB  ", s.comboBox1.Items[0]);
		Assert.Equal("AB  ", s.checkBox20.Text);
		Assert.EndsWith(" AB  ", s.label24.Text);

		s.textBox24.Text = "";
		App.Raise(s.textBox24, "OnLeave", EventArgs.Empty);
		// An empty unit falls back to USER.
		Assert.Equal("USER", s.textBox24.Text);
	}

	[Fact]
	public void Calibration_PointsHexSensitivityAndAdcValue()
	{
		setup_Form s = Open("2");
		// After reading device 2, the hex value 0x00030D40 = 200000 shows as 2,0000 mV/V, i.e.
		// 100000 per mV/V; entering 250000 gives 0x0003D090 and 2,5000.
		s.button2.PerformClick();
		Assert.Equal("200,0", s.label88.Text);
		Assert.Equal("1000,0", s.label92.Text);
		Assert.Equal("00030D40", s.textBox35.Text);
		Assert.Equal("2,0000 mV/V", s.label151.Text);

		s.textBox42.Text = "-1";
		// -1 shows as the 32-bit two's complement FFFFFFFF.
		Assert.Equal("FFFFFFFF", s.textBox53.Text);
		s.textBox42.Text = "0";
		s.textBox44.Text = "250000";
		Assert.Equal("0003D090", s.textBox35.Text);
		Assert.Equal("2,5000 mV/V", s.label151.Text);
		// Two points at the same percentage give no sensitivity; the last one stays.
		s.textBox43.Text = "0";
		Assert.Equal("2,5000 mV/V", s.label151.Text);

		s.textBox67.Text = "2,5";
		// 2.5 × ADC_MVV is written as 5 × ADC_MVV / 2 so it stays an integer for the {0:d} format.
		Assert.Equal(string.Format("{0:d}", 5 * Module1.ADC_MVV / 2), s.label152.Text);
		s.textBox67.Text = "x";
		Assert.Equal("", s.textBox67.Text);
	}

	[Fact]
	public void Read_FillsEveryTabFromTheDevice()
	{
		setup_Form s = Open("1");
		// A single read fills nominal, limits, step, units, calibration and ADC fields on every
		// tab, enables button7 and leaves read_setup_temp false.
		s.button2.PerformClick();

		Assert.Equal("1000", s.textBox32.Text);
		Assert.Equal(1, s.comboBox4.SelectedIndex);
		Assert.Equal("1100,0", s.textBox76.Text);
		Assert.Equal("-100,0", s.textBox77.Text);
		Assert.Equal("0.1", s.comboBox10.Text);
		Assert.Equal("N", s.comboBox1.Text);
		Assert.True(s.checkBox21.Checked);
		Assert.Equal("N", s.label153.Text);
		Assert.Equal("1000,0 N = 1000,0 USER", s.label24.Text);
		Assert.Equal("100", s.textBox51.Text);
		Assert.Equal("1000000", s.textBox52.Text);
		Assert.Equal("2048", s.textBox27.Text);
		Assert.Equal(2, s.comboBox5.SelectedIndex);
		Assert.True(s.radioButton1.Checked);
		Assert.Equal("2,0000", s.textBox67.Text);
		Assert.True(s.button7.Enabled);
		Assert.False(Module1.read_setup_temp);
	}

	[Fact]
	public void File_SavedFieldsComeBackAfterOtherEdits()
	{
		setup_Form s = Open("2");
		// A temporary file takes the setup path; button7 writes the current fields, and button6
		// loads them back over the later edits.
		Module1.setup_file = Path.GetTempFileName();
		s.button2.PerformClick();
		s.textBox30.Text = "120";
		s.textBox24.Text = "KRAF";
		s.checkBox23.Checked = true;
		s.button7.PerformClick();

		s.textBox30.Text = "130";
		s.textBox24.Text = "XY";
		s.checkBox23.Checked = false;
		s.button6.PerformClick();

		Assert.Equal("120", s.textBox30.Text);
		// The upper limit is recomputed from the loaded 120 %: 1000 × 1.2 = 1200,0.
		Assert.Equal("1200,0", s.textBox76.Text);
		Assert.Equal("KRAF", s.textBox24.Text);
		Assert.True(s.checkBox23.Checked);

		// A missing file leaves the record as it is.
		File.Delete(Module1.setup_file);
		// The sentinel 1234 shows whether the record was touched.
		Module1.setup[0] = 1234;
		s.ReadSetupFile();
		Assert.Equal(1234, Module1.setup[0]);
	}

	[Fact]
	public void Reset_RestartsPollingAndReadsTheSerial()
	{
		Main_Form m = App.Start("1");
		setup_Form s = App.Setup(m);
		// button5 restarts polling and hides itself.
		s.button5.PerformClick();
		Assert.True(CFUNC.run);
		Assert.False(s.button5.Visible);

		// The reset from CFUNC goes through a main form that is never shown.
		new CFUNC().ResetDevFunction(4);
		Assert.False(CFUNC.run);

		// Device and status text are blanked first, so SetupReadShowDeviceSN has to set both
		// again.
		Module1.device = 0;
		m.toolStripStatusLabel1.Text = "";
		s.SetupReadShowDeviceSN();
		Assert.Equal(1u, Module1.device);
		Assert.Equal("SN 4711001   FW 2.05", m.toolStripStatusLabel1.Text);
	}

	[Fact]
	public void Ranges_NewAndNextShowInTheStatusBar()
	{
		Main_Form m = App.Start("1");
		setup_Form s = App.Setup(m);
		// Polling runs during the range changes; the status bar follows on a later timer tick, so
		// the checks wait up to 2 s.
		m.button1.PerformClick();

		// button19 adds a range: the count grows to 2 and the new range is current.
		s.button19.PerformClick();
		Assert.Equal("1000", s.textBox32.Text);
		Assert.False(Module1.read_setup_temp);
		Assert.True(App.Until(() => m.toolStripStatusLabel2.Text == "Messbereich 2/2", 2000));

		// button18 steps on, wrapping from range 2 back to 1.
		s.button18.PerformClick();
		Assert.False(Module1.read_setup_temp);
		Assert.True(App.Until(() => m.toolStripStatusLabel2.Text == "Messbereich 1/2", 2000));
	}

	[Fact]
	public void EEPROM_ReadShowsTheRecordAsHex()
	{
		setup_Form s = Open("1");
		s.tabControl1.SelectedIndex = 2;
		// checkBox6 enables panel12.
		s.checkBox6.Checked = true;
		Assert.True(s.panel12.Enabled);
		s.button26.PerformClick();

		// The dump has 8 lines of 16 space-separated hex bytes, 128 bytes in all.
		string[] lines = s.textBox115.Lines;
		Assert.Equal(8, lines.Length);
		Assert.Equal("E8 03 00 00 01 00 00 00 00 00 00 00 6E 00 00 00", lines[0]);

		s.checkBox6.Checked = false;
		Assert.False(s.panel12.Enabled);
	}

	[Fact]
	public void Fields_ClampCheckAndMirror()
	{
		setup_Form s = Open("1");
		// On leaving, textBox27 is clamped to 0..4095 and label150 shows the value in hex, 4095 =
		// 0x0FFF.
		s.textBox27.Text = "5000";
		App.Raise(s.textBox27, "OnLeave", EventArgs.Empty);
		Assert.Equal("4095", s.textBox27.Text);
		Assert.Equal("0x0FFF", s.label150.Text);
		s.textBox27.Text = "-3";
		App.Raise(s.textBox27, "OnLeave", EventArgs.Empty);
		Assert.Equal("0", s.textBox27.Text);

		// textBox31 is capped at 5.
		s.textBox31.Text = "9";
		App.Raise(s.textBox31, "OnLeave", EventArgs.Empty);
		Assert.Equal("5", s.textBox31.Text);

		s.textBox3.Text = "a";
		Assert.Equal("", s.textBox3.Text);
		s.textBox5.Text = "a";
		Assert.Equal("", s.textBox5.Text);
		// Letters are accepted in textBox2 for device 1 but cleared for device 3.
		s.textBox2.Text = "a";
		Assert.Equal("a", s.textBox2.Text);
		Module1.device = 3;
		s.textBox2.Text = "b";
		Assert.Equal("", s.textBox2.Text);

		s.radioButton1.Checked = true;
		// Entry 0 of comboBox5 forces radioButton2 and disables radioButton1; entry 2 enables it
		// again.
		s.comboBox5.SelectedIndex = 0;
		Assert.True(s.radioButton2.Checked);
		Assert.False(s.radioButton1.Enabled);
		s.comboBox5.SelectedIndex = 2;
		Assert.True(s.radioButton1.Enabled);

		// comboBox11's index is mirrored into textBox114, and checkBox8 enables textBox113.
		s.comboBox11.SelectedIndex = 2;
		Assert.Equal("2", s.textBox114.Text);
		s.checkBox8.Checked = true;
		Assert.True(s.textBox113.Enabled);
		s.checkBox8.Checked = false;
		Assert.False(s.textBox113.Enabled);
	}

	[Fact]
	public void Tabs_ReadButtonsShowByDeviceAndPage()
	{
		// For device 7 the read buttons show on page 0 but not on page 2; for device 1 only
		// button3 shows, and only on page 1.
		setup_Form s = Open("7");
		s.tabControl1.SelectedIndex = 2;
		Assert.False(s.button2.Visible);
		s.tabControl1.SelectedIndex = 0;
		Assert.True(s.button2.Visible && s.button3.Visible);

		Module1.device = 1;
		s.tabControl1.SelectedIndex = 1;
		Assert.True(s.button3.Visible);
		s.tabControl1.SelectedIndex = 0;
		Assert.False(s.button2.Visible || s.button3.Visible);

		// Supervisor mode moves the device-7 page to index 3.
		Module1.device = 7;
		Module1.supervisor = true;
		s.tabControl1.SelectedIndex = 2;
		Assert.True(s.button2.Visible);
	}

	[Fact]
	public void Keys_ModifiersAndSupervisorPanel()
	{
		setup_Form s = Open("1");
		// KeyDown with Shift and Control sets bits_nUD2 to 5; any key press clears it.
		App.Raise(s, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey | Keys.Shift | Keys.Control));
		Assert.Equal(5, Module1.bits_nUD2);
		App.Raise(s, "OnKeyPress", new KeyPressEventArgs('a'));
		Assert.Equal(0, Module1.bits_nUD2);

		// Double-clicking panel6 reveals panel1 only in supervisor mode.
		App.Raise(s.panel6, "OnDoubleClick", EventArgs.Empty);
		Assert.False(s.panel1.Visible);
		Module1.supervisor = true;
		App.Raise(s.panel6, "OnDoubleClick", EventArgs.Empty);
		Assert.True(s.panel1.Visible);
	}
}
