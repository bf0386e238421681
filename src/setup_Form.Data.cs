using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace TALRITIX
{
	public partial class setup_Form
	{
		/// <summary>
		/// Reads the current range's setup record from the device's EEPROM into Module1.setup.
		/// Without a device the record stays as it is.
		/// </summary>
		public void ReadSetup()
		{
			byte[] a = new CUSB_HID().Request(4);
			if (a == null)
				return;
			for (int i = 0; i < Module1.setup.Length; i++)
				Module1.setup[i] = BitConverter.ToInt32(a, 1 + 4 * i);
		}

		/// <summary>
		/// Record -> controls. The nominal value comes before the decimals and the decimals
		/// before the step, because each handler rebuilds the next list; the units come before
		/// their boxes, and textBox42 before the other raw values, whose hex views need it.
		/// </summary>
		public void ShowSetupData()
		{
			int[] s = Module1.setup;

			textBox32.Text = String.Format("{0:d}", s[0]);
			if (s[1] < comboBox4.Items.Count)
				comboBox4.SelectedIndex = s[1];
			if (s[2] < comboBox10.Items.Count)
				comboBox10.SelectedIndex = s[2];
			textBox30.Text = String.Format("{0:d}", s[3]);
			textBox29.Text = String.Format("{0:d}", s[4]);

			// The user unit is four characters, character i in byte i.
			string unit = "";
			for (int i = 0; i < 4; i++)
			{
				char c = (char)((s[9] >> (8 * i)) & 0xFF);
				if (c != 0)
					unit = unit + c;
			}
			// The factor comes first, so that the handlers below can show the user value.
			textBox23.Text = String.Format("{0:f5}", s[10] / 100000d);
			textBox24.Text = unit;
			if (s[5] < comboBox1.Items.Count)
				comboBox1.SelectedIndex = s[5];
			if (s[6] < comboBox201.Items.Count)
				comboBox201.SelectedIndex = s[6];

			checkBox20.Checked = (s[7] & (1 << 0)) != 0;
			checkBox21.Checked = (s[7] & (1 << 1)) != 0;
			checkBox22.Checked = (s[7] & (1 << 2)) != 0;
			checkBox23.Checked = (s[7] & (1 << 3)) != 0;
			checkBox24.Checked = (s[7] & (1 << 4)) != 0;
			checkBox25.Checked = (s[7] & (1 << 5)) != 0;
			checkBox26.Checked = (s[7] & (1 << 6)) != 0;
			checkBox27.Checked = (s[7] & (1 << 7)) != 0;
			checkBox28.Checked = (s[7] & (1 << 8)) != 0;
			checkBox29.Checked = (s[7] & (1 << 9)) != 0;
			checkBox30.Checked = (s[7] & (1 << 10)) != 0;
			checkBox31.Checked = (s[7] & (1 << 11)) != 0;
			checkBox32.Checked = (s[7] & (1 << 12)) != 0;
			checkBox33.Checked = (s[7] & (1 << 13)) != 0;
			checkBox220.Checked = (s[8] & (1 << 0)) != 0;
			checkBox221.Checked = (s[8] & (1 << 1)) != 0;
			checkBox222.Checked = (s[8] & (1 << 2)) != 0;
			checkBox223.Checked = (s[8] & (1 << 3)) != 0;
			checkBox224.Checked = (s[8] & (1 << 4)) != 0;
			checkBox225.Checked = (s[8] & (1 << 5)) != 0;
			checkBox226.Checked = (s[8] & (1 << 6)) != 0;
			checkBox227.Checked = (s[8] & (1 << 7)) != 0;
			checkBox228.Checked = (s[8] & (1 << 8)) != 0;
			checkBox229.Checked = (s[8] & (1 << 9)) != 0;
			checkBox230.Checked = (s[8] & (1 << 10)) != 0;
			checkBox231.Checked = (s[8] & (1 << 11)) != 0;
			checkBox232.Checked = (s[8] & (1 << 12)) != 0;
			checkBox233.Checked = (s[8] & (1 << 13)) != 0;
			checkBox234.Checked = (s[8] & (1 << 14)) != 0;
			checkBox235.Checked = (s[8] & (1 << 15)) != 0;

			textBox42.Text = String.Format("{0:d}", s[17]);
			textBox41.Text = String.Format("{0:d}", s[11]);
			textBox43.Text = String.Format("{0:d}", s[12]);
			textBox44.Text = String.Format("{0:d}", s[18]);
			textBox45.Text = String.Format("{0:d}", s[13]);
			textBox46.Text = String.Format("{0:d}", s[19]);
			textBox47.Text = String.Format("{0:d}", s[14]);
			textBox48.Text = String.Format("{0:d}", s[20]);
			textBox49.Text = String.Format("{0:d}", s[15]);
			textBox50.Text = String.Format("{0:d}", s[21]);
			textBox51.Text = String.Format("{0:d}", s[16]);
			textBox52.Text = String.Format("{0:d}", s[22]);

			textBox27.Text = String.Format("{0:d}", s[23]);
			textBox3.Text = String.Format("{0:d}", s[24]);
			textBox5.Text = String.Format("{0:d}", s[25]);
			// The radio buttons come first, so that comboBox5's rule has the last word.
			if (s[27] == 1)
				radioButton1.Checked = true;
			else
				radioButton2.Checked = true;
			if (s[26] < comboBox5.Items.Count)
				comboBox5.SelectedIndex = s[26];
			if (s[28] < comboBox11.Items.Count)
				comboBox11.SelectedIndex = s[28];
			checkBox8.Checked = s[29] == 1;
			textBox67.Text = String.Format("{0:f4}", s[30] / 10000d);

			SetSSZWerte();
			SetAnzME_Show();
		}

		/// <summary>
		/// Controls -> record, in the order of ShowSetupData.
		/// </summary>
		public void GetSetupData()
		{
			int[] s = Module1.setup;

			s[0] = Convert.ToInt32(textBox32.Text);
			s[1] = comboBox4.SelectedIndex;
			s[2] = comboBox10.SelectedIndex;
			s[3] = Convert.ToInt32(textBox30.Text);
			s[4] = Convert.ToInt32(textBox29.Text);
			s[5] = comboBox1.SelectedIndex;
			s[6] = comboBox201.SelectedIndex;

			s[7] = 0;
			if (checkBox20.Checked) s[7] |= 1 << 0;
			if (checkBox21.Checked) s[7] |= 1 << 1;
			if (checkBox22.Checked) s[7] |= 1 << 2;
			if (checkBox23.Checked) s[7] |= 1 << 3;
			if (checkBox24.Checked) s[7] |= 1 << 4;
			if (checkBox25.Checked) s[7] |= 1 << 5;
			if (checkBox26.Checked) s[7] |= 1 << 6;
			if (checkBox27.Checked) s[7] |= 1 << 7;
			if (checkBox28.Checked) s[7] |= 1 << 8;
			if (checkBox29.Checked) s[7] |= 1 << 9;
			if (checkBox30.Checked) s[7] |= 1 << 10;
			if (checkBox31.Checked) s[7] |= 1 << 11;
			if (checkBox32.Checked) s[7] |= 1 << 12;
			if (checkBox33.Checked) s[7] |= 1 << 13;
			s[8] = 0;
			if (checkBox220.Checked) s[8] |= 1 << 0;
			if (checkBox221.Checked) s[8] |= 1 << 1;
			if (checkBox222.Checked) s[8] |= 1 << 2;
			if (checkBox223.Checked) s[8] |= 1 << 3;
			if (checkBox224.Checked) s[8] |= 1 << 4;
			if (checkBox225.Checked) s[8] |= 1 << 5;
			if (checkBox226.Checked) s[8] |= 1 << 6;
			if (checkBox227.Checked) s[8] |= 1 << 7;
			if (checkBox228.Checked) s[8] |= 1 << 8;
			if (checkBox229.Checked) s[8] |= 1 << 9;
			if (checkBox230.Checked) s[8] |= 1 << 10;
			if (checkBox231.Checked) s[8] |= 1 << 11;
			if (checkBox232.Checked) s[8] |= 1 << 12;
			if (checkBox233.Checked) s[8] |= 1 << 13;
			if (checkBox234.Checked) s[8] |= 1 << 14;
			if (checkBox235.Checked) s[8] |= 1 << 15;

			s[9] = 0;
			for (int i = 0; i < textBox24.Text.Length && i < 4; i++)
				s[9] |= (byte)textBox24.Text[i] << (8 * i);
			s[10] = (int)Math.Round(Convert.ToDouble(textBox23.Text) * 100000);

			s[11] = Convert.ToInt32(textBox41.Text);
			s[12] = Convert.ToInt32(textBox43.Text);
			s[13] = Convert.ToInt32(textBox45.Text);
			s[14] = Convert.ToInt32(textBox47.Text);
			s[15] = Convert.ToInt32(textBox49.Text);
			s[16] = Convert.ToInt32(textBox51.Text);
			s[17] = Convert.ToInt32(textBox42.Text);
			s[18] = Convert.ToInt32(textBox44.Text);
			s[19] = Convert.ToInt32(textBox46.Text);
			s[20] = Convert.ToInt32(textBox48.Text);
			s[21] = Convert.ToInt32(textBox50.Text);
			s[22] = Convert.ToInt32(textBox52.Text);

			s[23] = Convert.ToInt32(textBox27.Text);
			s[24] = Convert.ToInt32(textBox3.Text);
			s[25] = Convert.ToInt32(textBox5.Text);
			s[26] = comboBox5.SelectedIndex;
			s[27] = radioButton1.Checked ? 1 : 0;
			s[28] = comboBox11.SelectedIndex;
			s[29] = checkBox8.Checked ? 1 : 0;
			s[30] = (int)Math.Round(Convert.ToDouble(textBox67.Text) * 10000);
		}

		/// <summary>
		/// The record, one decimal value a line.
		/// </summary>
		public void WriteSetupFile()
		{
			string[] lines = new string[Module1.setup.Length];
			for (int i = 0; i < lines.Length; i++)
				lines[i] = String.Format(CultureInfo.InvariantCulture, "{0:d}", Module1.setup[i]);
			File.WriteAllLines(Module1.setup_file, lines);
		}

		/// <summary>
		/// A missing file leaves the record as it is: no dialog may open here.
		/// </summary>
		public void ReadSetupFile()
		{
			if (!File.Exists(Module1.setup_file))
				return;
			string[] lines = File.ReadAllLines(Module1.setup_file);
			for (int i = 0; i < Module1.setup.Length && i < lines.Length; i++)
				Module1.setup[i] = Int32.Parse(lines[i], CultureInfo.InvariantCulture);
		}

		public void SetupNextMB()
		{
			new CUSB_HID().Request(5);
		}

		public void SetupNewMB()
		{
			new CUSB_HID().Request(6);
		}

		public void SetupBA66xEEPROMRead()
		{
			WaitLabelBA6xx = true;
			byte[] a = new CUSB_HID().Request(4);
			if (a != null)
			{
				Module1.ba66x_eeprom = new byte[a.Length - 1];
				Array.Copy(a, 1, Module1.ba66x_eeprom, 0, a.Length - 1);
			}
			WaitLabelBA6xx = false;
		}

		/// <summary>
		/// The EEPROM bytes as hex, 16 a line.
		/// </summary>
		public void SetupBA66xShowData()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < Module1.ba66x_eeprom.Length; i++)
			{
				sb.Append(String.Format("{0:X2}", Module1.ba66x_eeprom[i]));
				if (i % 16 == 15)
					sb.Append("\r\n");
				else
					sb.Append(' ');
			}
			textBox115.Text = sb.ToString().TrimEnd();
		}

		/// <summary>
		/// Sensitivity in mV/V from calibration points 1 and 2. Does nothing while one of the four
		/// fields is not a number (the handlers call it while the user types) or both points have
		/// the same percentage.
		/// </summary>
		public void CalcSens()
		{
			double pct1, raw1, pct2, raw2;

			if (!double.TryParse(textBox41.Text, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out pct1)
				|| !double.TryParse(textBox42.Text, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out raw1)
				|| !double.TryParse(textBox43.Text, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out pct2)
				|| !double.TryParse(textBox44.Text, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out raw2)
				|| pct1 == pct2)
				return;

			// ADC counts at 100 % of the nominal value.
			double counts = (raw2 - raw1) * 100 / (pct2 - pct1);
			label151.Text = String.Format("{0:f4} mV/V", counts / Module1.ADC_MVV);
		}

		/// <summary>
		/// ADC counts at 100 % for the sensor sensitivity in textBox67.
		/// </summary>
		public void CalcSensADCVal()
		{
			double mvv;

			if (!double.TryParse(textBox67.Text, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out mvv))
				return;
			label152.Text = String.Format("{0:f0}", mvv * Module1.ADC_MVV);
		}

		/// <summary>
		/// Lists the ticked units of the active group: checkBox220 to checkBox235 for the AE703
		/// PM variant, else checkBox20 to checkBox33.
		/// </summary>
		public void SetAnzME_Show()
		{
			string s = "";

			if (Module1.ae703_pm)
			{
				if (checkBox220.Checked) s = s + checkBox220.Text + ", ";
				if (checkBox221.Checked) s = s + checkBox221.Text + ", ";
				if (checkBox222.Checked) s = s + checkBox222.Text + ", ";
				if (checkBox223.Checked) s = s + checkBox223.Text + ", ";
				if (checkBox224.Checked) s = s + checkBox224.Text + ", ";
				if (checkBox225.Checked) s = s + checkBox225.Text + ", ";
				if (checkBox226.Checked) s = s + checkBox226.Text + ", ";
				if (checkBox227.Checked) s = s + checkBox227.Text + ", ";
				if (checkBox228.Checked) s = s + checkBox228.Text + ", ";
				if (checkBox229.Checked) s = s + checkBox229.Text + ", ";
				if (checkBox230.Checked) s = s + checkBox230.Text + ", ";
				if (checkBox231.Checked) s = s + checkBox231.Text + ", ";
				if (checkBox232.Checked) s = s + checkBox232.Text + ", ";
				if (checkBox233.Checked) s = s + checkBox233.Text + ", ";
				if (checkBox234.Checked) s = s + checkBox234.Text + ", ";
				if (checkBox235.Checked) s = s + checkBox235.Text + ", ";
			}
			else
			{
				if (checkBox20.Checked) s = s + checkBox20.Text + ", ";
				if (checkBox21.Checked) s = s + checkBox21.Text + ", ";
				if (checkBox22.Checked) s = s + checkBox22.Text + ", ";
				if (checkBox23.Checked) s = s + checkBox23.Text + ", ";
				if (checkBox24.Checked) s = s + checkBox24.Text + ", ";
				if (checkBox25.Checked) s = s + checkBox25.Text + ", ";
				if (checkBox26.Checked) s = s + checkBox26.Text + ", ";
				if (checkBox27.Checked) s = s + checkBox27.Text + ", ";
				if (checkBox28.Checked) s = s + checkBox28.Text + ", ";
				if (checkBox29.Checked) s = s + checkBox29.Text + ", ";
				if (checkBox30.Checked) s = s + checkBox30.Text + ", ";
				if (checkBox31.Checked) s = s + checkBox31.Text + ", ";
				if (checkBox32.Checked) s = s + checkBox32.Text + ", ";
				if (checkBox33.Checked) s = s + checkBox33.Text + ", ";
			}
			label153.Text = s.TrimEnd(',', ' ');
		}

		/// <summary>
		/// The nominal value in the selected unit and in the user unit, for example
		/// "1000,00 N = 2500,00 USER". Does nothing while the nominal, the factor or the decimals
		/// are missing.
		/// </summary>
		public void SetupSetUserValMe()
		{
			int nominal;
			double factor;
			string newnumber;

			if (!int.TryParse(textBox32.Text, NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out nominal)
				|| !double.TryParse(textBox23.Text, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out factor)
				|| comboBox4.SelectedIndex < 0)
				return;

			newnumber = "{" + "0:f" + String.Format("{0:d}", comboBox4.SelectedIndex) + "}";
			label24.Text = String.Format(newnumber, nominal) + " " + comboBox1.Text + " = "
				+ String.Format(newnumber, nominal * factor) + " " + textBox24.Text;
		}

		/// <summary>
		/// The step items are written with a point, so they are parsed invariantly.
		/// </summary>
		public void SetSTFactor()
		{
			if (comboBox10.SelectedIndex < 0)
				return;
			Module1.st_factor = Double.Parse((string)comboBox10.SelectedItem, CultureInfo.InvariantCulture);
		}
	}
}
