/*
 * Backs a setup form that turns the integer typed in textBox32 into display strings, using the
 * decimal count picked in comboBox4, and rebuilds the digit-count and step lists that depend on
 * it. A change to textBox32 runs SetDigitsCount, which refills comboBox4. A change of comboBox4's
 * index then recomputes the nominal, over and under values, the step list in comboBox10 and the
 * check boxes that mirror the step. Module1.read_setup_temp is raised while device or file data
 * fills the controls, so change handlers skip follow-up work. Module1.set_digits is raised while
 * comboBox4 is rebuilt. Device resets and value restarts are passed to the open Main_Form.
 */
using System;
using System.Windows.Forms;
using System.Web;

namespace TALRITIX
{
	public partial class setup_Form : System.Windows.Forms.Form
	{
        #region Functions

        /// <summary>
        /// Formats textBox32's integer with as many decimals as comboBox4's index: index 2 gives
        /// the format "{0:f2}", so 1500 shows as 1500.00 in textBox75 and label75. The returned
        /// value is the raw integer as a double, not the formatted text. Convert.ToInt32 throws on
        /// text that is not an integer.
        /// </summary>
        public double SetAnzWert()
		{
			int Temp1		= 0;
			double str_value;
			string newnumber;
			int SelItem		= 0;

			Temp1			= Convert.ToInt32(textBox32.Text);
			SelItem			= comboBox4.SelectedIndex;
			str_value		= Temp1;
			newnumber		= "{" + "0:f" + String.Format("{0:d}", SelItem) + "}";
			textBox75.Text	= String.Format(newnumber, str_value);
			label75.Text	= String.Format(newnumber, str_value);

			return str_value;
		}
 
		/// <summary>
		/// Shows textBox30 as a percentage of textBox32: 110 and 1500 give 110 / 100 * 1500 = 1650,
		/// shown as 1650.0 when comboBox4's index is 1. Dividing by 100d keeps the fraction, where
		/// integer division would truncate 110 / 100 to 1.
		/// </summary>
		public void SetAnzWertOver()
		{
			string newnumber;
			double str_value;
			int SelectedItem	= 0;
			int Temp1		= 0;

			Temp1			= Convert.ToInt32(textBox32.Text);
			SelectedItem		= comboBox4.SelectedIndex;
			str_value		= Convert.ToInt32(textBox30.Text) / 100d * Temp1;
			newnumber		= "{" + "0:f" + String.Format("{0:d}", SelectedItem) + "}";
			textBox76.Text	= String.Format(newnumber, str_value);
			label76.Text	= String.Format(newnumber, str_value);
		}

		/// <summary>
		/// Same as SetAnzWertOver, but with textBox29 and a negated result: 10 and 1500 give -150,
		/// shown in textBox77 and label77.
		/// </summary>
		public void SetAnzWertUnder()
		{
			string newnumber;
			double str_value;
			int SelectedItem	= 0;
			int Temp1		= 0;

			Temp1			= Convert.ToInt32(textBox32.Text);
			SelectedItem		= comboBox4.SelectedIndex;
			str_value		= Convert.ToInt32(textBox29.Text) / 100d * Temp1 * -1d;
			newnumber		= "{" + "0:f" + String.Format("{0:d}", SelectedItem) + "}";
			textBox77.Text	= String.Format(newnumber, str_value);
			label77.Text	= String.Format(newnumber, str_value);
		}

		/// <summary>
		/// Refills comboBox10 with seven 1-2-5 step sizes, scaled to match the decimal count in
		/// comboBox4. List k is the first list divided by ten k times, so index 2 yields 0.01 up to
		/// 1. While read_setup_temp is set, the old position is neither saved nor restored, and the
		/// position is left to the loading code.
		/// </summary>
		public void SetSTComboB()
		{
			string [] Temp = {"1", "2", "5", "10", "20" , "50", "100"};
			string [] Temp1 = {"0.1", "0.2", "0.5", "1", "2" , "5", "10"};
			string [] Temp2 = {"0.01", "0.02", "0.05", "0.1", "0.2" , "0.5", "1"};
			string [] Temp3 = {"0.001", "0.002", "0.005", "0.01", "0.02" , "0.05", "0.1"};
			string [] Temp4 = {"0.0001", "0.0002", "0.0005", "0.001", "0.002" , "0.005", "0.01"};
			string [] Temp5 = {"0.00001", "0.00002", "0.00005", "0.0001", "0.0002" , "0.0005", "0.001"};
			string [] Temp6 = {"0.000001", "0.000002", "0.000005", "0.00001", "0.00002" , "0.00005", "0.0001"};
			int SelItem	= 0;

			// The index is read before Items.Clear, because clearing the list discards the
			// position.
			if(TALRITIX.Module1.read_setup_temp == false)
				SelItem = comboBox10.SelectedIndex;

			comboBox10.Items.Clear();

			switch(comboBox4.SelectedIndex)
			{
				case 0:
					comboBox10.Items.AddRange(Temp);
					break;

				case 1:
					comboBox10.Items.AddRange(Temp1);
					break;

				case 2:
					comboBox10.Items.AddRange(Temp2);
					break;

				case 3:
					comboBox10.Items.AddRange(Temp3);
					break;

				case 4:
					comboBox10.Items.AddRange(Temp4);
					break;

				case 5:
					comboBox10.Items.AddRange(Temp5);
					break;

				case 6:
					comboBox10.Items.AddRange(Temp6);
					break;

				default:
					break;
			}

			// Restores the previous step position. The new list has the same length at every
			// index, so the position stays valid; an empty list, for a decimal index without
			// steps, keeps none.
			if(TALRITIX.Module1.read_setup_temp == false && SelItem < comboBox10.Items.Count)
				comboBox10.SelectedIndex = SelItem;
		}

		/// <summary>
		/// Maps the step index to three check boxes. checkBox3 is set for indexes 3 to 6. checkBox5
		/// is set for 1, 4 and 6, and checkBox4 for 2, 5 and 6. Index 4 (the fifth step) therefore
		/// sets checkBox5 and checkBox3. Any other index, including -1 for no selection, clears all
		/// three.
		/// </summary>
		public void SetSTCheckB()
		{
			switch(comboBox10.SelectedIndex)
			{
				case 0:
				{
					checkBox5.Checked = false;
					checkBox4.Checked = false;
					checkBox3.Checked = false;
					break;
				}

				case 1:
				{
					checkBox5.Checked = true;
					checkBox4.Checked = false;
					checkBox3.Checked = false;
					break;
				}

				case 2:
				{
					checkBox5.Checked = false;
					checkBox4.Checked = true;
					checkBox3.Checked = false;
					break;
				}

				case 3:
				{
					checkBox5.Checked = false;
					checkBox4.Checked = false;
					checkBox3.Checked = true;
					break;
				}

				case 4:
				{
					checkBox5.Checked = true;
					checkBox4.Checked = false;
					checkBox3.Checked = true;
					break;
				}

				case 5:
				{
					checkBox5.Checked = false;
					checkBox4.Checked = true;
					checkBox3.Checked = true;
					break;
				}

				case 6:
				{
					checkBox5.Checked = true;
					checkBox4.Checked = true;
					checkBox3.Checked = true;
					break;
				}

				default:
				{
					checkBox5.Checked = false;
					checkBox4.Checked = false;
					checkBox3.Checked = false;
					break;
				}
			}
		}

		/// <summary>
		/// Each of textBox41, 43, 45, 47, 49 and 51 is taken as a percentage of textBox32 and shown
		/// in label87 to label92 with comboBox4's decimal count. For example, 50 and 2000 give
		/// 1000. The cast to float rounds the product to single precision before formatting.
		/// </summary>
		public void SetSSZWerte()
		{		
			int Temp = 0;
			double str_value;
			double calc_value;
			string newnumber;
			int SelItem	= 0;
			
			Temp		= Convert.ToInt32(textBox32.Text);
			SelItem		= comboBox4.SelectedIndex; 
			str_value	= Temp;
			calc_value	= (float)(Convert.ToDouble(textBox41.Text) * str_value / 100);
			newnumber	= "{" + "0:f" + String.Format("{0:d}", SelItem ) + "}";
			label87.Text = String.Format(newnumber, calc_value);
			calc_value	= (float)(Convert.ToDouble(textBox43.Text) * str_value / 100);
			newnumber	= "{" + "0:f" + String.Format("{0:d}", SelItem ) + "}";
			label88.Text = String.Format(newnumber, calc_value);
			calc_value	= (float)(Convert.ToDouble(textBox45.Text) * str_value / 100);
			newnumber	= "{" + "0:f" + String.Format("{0:d}", SelItem ) + "}";
			label89.Text = String.Format(newnumber, calc_value);
			calc_value	= (float)(Convert.ToDouble(textBox47.Text) * str_value / 100);
			newnumber	= "{" + "0:f" + String.Format("{0:d}", SelItem ) + "}";
			label90.Text = String.Format(newnumber, calc_value);
			calc_value	= (float)(Convert.ToDouble(textBox49.Text) * str_value / 100);
			newnumber	= "{" + "0:f" + String.Format("{0:d}", SelItem ) + "}";
			label91.Text = String.Format(newnumber, calc_value);
			calc_value	= (float)(Convert.ToDouble(textBox51.Text) * str_value / 100);
			newnumber	= "{" + "0:f" + String.Format("{0:d}", SelItem ) + "}";
			label92.Text = String.Format(newnumber, calc_value);
		}

		/// <summary>
		/// Offers only as many decimal places as the digit count of textBox32 leaves room for. The
		/// count ignores a leading minus. Devices 1 and 7 allow five digits in all, and device 2
		/// allows six. Any other device, or a digit count outside 1 to 5, leaves comboBox4 empty.
		/// </summary>
		public void SetDigitsCount()
		{
			string [] MD_1_2_5 = { "0", "1", "2", "3", "4", "5" };
			string [] BA6000_1_2_5	= { "0", "1", "2", "3", "4"  };
			string [] BA6000_110	= { "0", "1", "2", "3" };
			string [] BA6000_220	= { "0", "1", "2" };
			string [] BA6000_550	= { "0", "1" };
			string [] MAS_550		= { "0" };
			int m_Text		= 0;
			int m_Selected	= 0;

			// A nonzero comparison means the first character is not a minus, so every character
			// counts as a digit. For "-1234" the count is 4.
			if(String.Compare(textBox32.Text, 0 ,"-" , 0, 1 ) != 0)
				m_Text = textBox32.Text.Length;			
			else
				m_Text = textBox32.Text.Length - 1;	

			m_Selected = comboBox4.SelectedIndex;
			comboBox4.Items.Clear();

			switch(Module1.device)
			{
				case 1:
				case 7:
				{
					// For four digits, case 3 adds {"0","1"}, so at most one decimal is offered.
					switch(m_Text-1)
					{
						case 0:
							comboBox4.Items.AddRange(BA6000_1_2_5);
							break;

						case 1: 
							comboBox4.Items.AddRange(BA6000_110);
							break;

						case 2: 
							comboBox4.Items.AddRange(BA6000_220);
							break;

						case 3:
							comboBox4.Items.AddRange(BA6000_550);
							break;

						case 4:
							comboBox4.Items.AddRange(MAS_550);
							break;
					} 
					break;
				}

				case 2:
				{
					switch(m_Text-1)
					{
						case 0: 
							comboBox4.Items.AddRange(MD_1_2_5);
							break;

						case 1: 
							comboBox4.Items.AddRange(BA6000_1_2_5);
							break;

						case 2: 
							comboBox4.Items.AddRange(BA6000_110);
							break;

						case 3:
							comboBox4.Items.AddRange(BA6000_220);
							break;

						case 4:	comboBox4.Items.AddRange(BA6000_550);
							break;
					} 
					break;
				}
			}

			// Keeps the old position if the new list reaches past it. Otherwise it selects the
			// last entry. Old index 3 with a two-entry list selects index 1, and an empty list
			// sets -1. Each new index raises comboBox4_SelectedIndexChanged, where set_digits
			// skips SetAnzWert.
			if(comboBox4.Items.Count > m_Selected + 1)
				comboBox4.SelectedIndex = m_Selected;
			else
				comboBox4.SelectedIndex = comboBox4.Items.Count - 1;
		}

        /// <summary>
        /// Main_Form must be open, because the cast of a missing form gives null and the call then
        /// throws. label61 is shown and read_setup_temp raised for the length of the blocking
        /// ResetDev call. ResetDev receives 2 when teds_active is set and 1 otherwise.
        /// </summary>
        public void SetupResetDev()
        {
            Form ResForm = Application.OpenForms["Main_Form"];

            ResetWaitLabel = true;
            Module1.read_setup_temp = true;

            if (!Module1.teds_active)
            {
                (ResForm as Main_Form).ResetDev(1);
            }
            else if (Module1.teds_active)
            {
                (ResForm as Main_Form).ResetDev(2);
            }
            Module1.read_setup_temp = false;
            ResetWaitLabel = false;
            this.Focus();
        }

        /// <summary>
        /// The same reset as SetupResetDev, without showing label61.
        /// </summary>
        public void SetupResetDevBA6xx()
        {
            Form ResForm = Application.OpenForms["Main_Form"];

            Module1.read_setup_temp = true;

            if (!Module1.teds_active)
            {
                (ResForm as Main_Form).ResetDev(1);
            }
            else if (Module1.teds_active)
            {
                (ResForm as Main_Form).ResetDev(2);
            }
            Module1.read_setup_temp = false;
            this.Focus();
        }

        /// <summary>
        /// Asks Main_Form to run StartStopValuesFunction(0). Any exception is swallowed, including
        /// the one raised when Main_Form is not open.
        /// </summary>
        public void RestartStartValuesSetup()
        {
            Form MForm = Application.OpenForms["Main_Form"];

            try
            {
                (MForm as Main_Form).StartStopValuesFunction(0);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Only a ReadDevInfo result of 0 sets StatusBarShowSN on Main_Form to 0, and failures
        /// while doing so are ignored. Any other result changes nothing here.
        /// </summary>
        public void SetupReadShowDeviceSN()
        {
            int Res;

            Res = new CFUNC().ReadDevInfo();

            if (Res == 0)
            {
                try
                {
                    (Application.OpenForms["Main_Form"] as Main_Form).StatusBarShowSN = 0;
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// The check boxes fall in three groups. The first is 220 and 228. The second is 221 to
        /// 227, 231 and 235. The third is 229, 230 and 232 to 234. This method enables the first
        /// two groups and disables and unchecks the third, so no hidden choice stays active.
        /// </summary>
        public void SetupSetNormMePM()
        {
            checkBox220.Enabled = true;
            checkBox228.Enabled = true;
            checkBox221.Enabled = true;
            checkBox222.Enabled = true;
            checkBox223.Enabled = true;
            checkBox224.Enabled = true;
            checkBox225.Enabled = true;
            checkBox226.Enabled = true;
            checkBox227.Enabled = true;
            checkBox231.Enabled = true;
            checkBox235.Enabled = true;

            checkBox229.Enabled = false;
            checkBox229.Checked = false;
            checkBox230.Enabled = false;
            checkBox230.Checked = false;
            checkBox232.Enabled = false;
            checkBox232.Checked = false;
            checkBox233.Enabled = false;
            checkBox233.Checked = false;
            checkBox234.Enabled = false;
            checkBox234.Checked = false;
        }

        /// <summary>
        /// The mirror of SetupSetNormMePM. The second group is disabled and unchecked, and the
        /// third is enabled. The first group stays enabled in both cases.
        /// </summary>
        public void SetupSetTorqMePM()
        {
            checkBox220.Enabled = true;
            checkBox228.Enabled = true;
            checkBox221.Enabled = false;
            checkBox221.Checked = false;
            checkBox222.Enabled = false;
            checkBox222.Checked = false;
            checkBox223.Enabled = false;
            checkBox223.Checked = false;
            checkBox224.Enabled = false;
            checkBox224.Checked = false;
            checkBox225.Enabled = false;
            checkBox225.Checked = false;
            checkBox226.Enabled = false;
            checkBox226.Checked = false;
            checkBox227.Enabled = false;
            checkBox227.Checked = false;
            checkBox231.Enabled = false;
            checkBox231.Checked = false;
            checkBox235.Enabled = false;
            checkBox235.Checked = false;
            checkBox229.Enabled = true;
            checkBox230.Enabled = true;
            checkBox232.Enabled = true;
            checkBox233.Enabled = true;
            checkBox234.Enabled = true;
        }

        /// <summary>
        /// Enables every check box in all three groups and leaves their checked states as they
        /// were.
        /// </summary>
        public void SetupSetAllMePM()
        {
            checkBox220.Enabled = true;
            checkBox228.Enabled = true;
            checkBox221.Enabled = true;
            checkBox222.Enabled = true;
            checkBox223.Enabled = true;
            checkBox224.Enabled = true;
            checkBox225.Enabled = true;
            checkBox226.Enabled = true;
            checkBox227.Enabled = true;
            checkBox231.Enabled = true;
            checkBox235.Enabled = true;
            checkBox229.Enabled = true;
            checkBox230.Enabled = true;
            checkBox232.Enabled = true;
            checkBox233.Enabled = true;
            checkBox234.Enabled = true;
        }

        /// <summary>
        /// Disables every check box and keeps their checked states, unlike the two mode methods,
        /// which uncheck what they disable.
        /// </summary>
        public void SetupUnsetAllMePM()
        {
            checkBox220.Enabled = false;
            checkBox228.Enabled = false;
            checkBox221.Enabled = false;
            checkBox222.Enabled = false;
            checkBox223.Enabled = false;
            checkBox224.Enabled = false;
            checkBox225.Enabled = false;
            checkBox226.Enabled = false;
            checkBox227.Enabled = false;
            checkBox231.Enabled = false;
            checkBox235.Enabled = false;
            checkBox229.Enabled = false;
            checkBox230.Enabled = false;
            checkBox232.Enabled = false;
            checkBox233.Enabled = false;
            checkBox234.Enabled = false;
        }
        #endregion Functions

        #region Properties
        /// <summary>
        /// Write-only in effect, because the getter always returns false. Refresh repaints at once,
        /// so the label shows before a blocking reset that gives the form no chance to paint.
        /// </summary>
        public bool ResetWaitLabel
        {
            get{	return false;}
            set
            {
                label61.Visible = value;
                this.Refresh();
            }
        } 

        /// <summary>
        /// Shows or hides label125 and repaints at once. The getter always returns false.
        /// </summary>
        public bool WaitLabelBA6xx
        {
            get{	return false;}
            set
            {
                label125.Visible = value;
                this.Refresh();
            }
        } 

        /// <summary>
        /// Setting true switches to tabPage3. Setting false does nothing, and the getter always
        /// returns false.
        /// </summary>
        public bool Tabpage3SetFocus
        {
            get{	return false;}
            set
            {
                if (value)
                {
                    tabControl1.SelectedTab = tabPage3;
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Setting true switches to tabPage1. Setting false does nothing.
        /// </summary>
        public bool Tabpage1SetFocus
        {
            get{	return false;}
            set
            {
                if (value)
                {
                    tabControl1.SelectedTab = tabPage1;
                    this.Refresh();
                }
            }
        }


        #endregion Properties

        #region Gui events
        /// <summary>
        /// setup_mode is cleared before the form closes.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
		{
			Module1.setup_mode = false;
			Close();
		}

		/// <summary>
		/// Reads the setup from the device and fills the controls, with read_setup_temp raised so
		/// change handlers skip follow-up work. button2 is only re-enabled when a device is
		/// connected. It is not disabled otherwise.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			Module1.read_setup_temp = true;

			ReadSetup();
			ShowSetupData();

			Module1.read_setup_temp = false;
			button3.Enabled = true;
			button6.Enabled = true;
			button7.Enabled = true;
			if(CUSB_HID.connect_dev)
				button2.Enabled = true;
		}

		/// <summary>
		/// setup_mode is cleared while the values restart. The restart runs only when a device is
		/// connected and CFUNC.run is false. setup_mode is then set again, and button5 is hidden
		/// after one use.
		/// </summary>
		private void button5_Click(object sender, System.EventArgs e)
		{
			SetupResetDev();
			Module1.setup_mode = false; 

			if(CUSB_HID.connect_dev && CFUNC.run == false)
				RestartStartValuesSetup();
      
			Module1.setup_mode = true;
			button5.Visible = false;
		}

		/// <summary>
		/// Clamps the value to 0 to 4095. label150 then shows the bound in hex, where 4095 gives
		/// 0x0FFF. A value within range leaves label150 unchanged. ToInt16 throws for non-numeric
		/// text or for values outside the Int16 range.
		/// </summary>
		private void textBox27_Leave(object sender, System.EventArgs e)
		{
			int Temp = System.Convert.ToInt16(textBox27.Text);

			if(Temp < 0)
			{
				textBox27.Text	= string.Format("{0:d}", 0);
				label150.Text	= string.Format("0x{0:X4}", 0);
			}
			else if(Temp > 4095)
			{
				textBox27.Text	= string.Format("{0:d}", 4095);
				label150.Text	= string.Format("0x{0:X4}", 4095);
			}
		}

		/// <summary>
		/// The controls are collected into the setup data first, so that the file gets the values
		/// currently shown.
		/// </summary>
		private void button7_Click(object sender, System.EventArgs e)
		{
			GetSetupData();
			WriteSetupFile();
		}

        /// <summary>
        /// Loads the setup from a file into the controls, with read_setup_temp raised like the
        /// device read.
        /// </summary>
        private void button6_Click(object sender, System.EventArgs e)
        {
            Module1.read_setup_temp = true;

            ReadSetupFile();
            ShowSetupData();

            Module1.read_setup_temp = false;
        }

		/// <summary>
		/// Caps the decimal count at 5, the largest count SetDigitsCount can offer. ToByte throws
		/// on a negative value, on a value above 255, or on non-numeric text.
		/// </summary>
		private void textBox31_Leave(object sender, System.EventArgs e)
		{
			int Temp = 0;
			
			Temp = System.Convert.ToByte(textBox31.Text);

			if(Temp > 5)
				textBox31.Text =  string.Format("{0:d}", 5);
		}

		private void textBox27_TextChanged(object sender, EventArgs  e)
		{
		}

		/// <summary>
		/// Non-integer text is cleared. Otherwise the length limit is set, comboBox4 is rebuilt,
		/// and the displayed values are recomputed. textBox31 then mirrors the chosen decimal
		/// count.
		/// </summary>
		private void textBox32_TextChanged(object sender, System.EventArgs e)
		{
            int Temp;

			if(textBox32.TextLength != 0)
			{
				if(!int.TryParse(textBox32.Text, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out Temp))
				{
					textBox32.Clear();
					textBox32.Focus();
					return;
				}

				// A leading minus raises MaxLength to 6, so the sign does not use up one of the
				// five digit places.
				if(String.Compare( textBox32.Text, 0 ,"-" , 0, 1 ) == 0)
				{
					if(textBox32.TextLength == 1)
					{ return;}

					if(textBox32.TextLength > 1)
						textBox32.MaxLength = 6;
				}
				else if(String.Compare(textBox32.Text, 0 ,"-" , 0, 1 ) == 1)
				{
					textBox32.MaxLength = 5;			
				}

				if(textBox32.TextLength != 0)
				{
					// last_val only takes the value when the text is exactly two characters long.
					if(textBox32.TextLength == 2)
					{
						Module1.last_val =  Convert.ToInt32(textBox32.Text);
					}
					// set_digits covers the rebuild of comboBox4, so its index-change handler
					// skips SetAnzWert while the list is refilled.
					Module1.set_digits = true;
					SetDigitsCount();
					Module1.set_digits = false;
				}
				if(textBox32.TextLength != 0 && textBox31.TextLength != 0)
					SetAnzWert();

				if(textBox32.TextLength != 0 && textBox31.TextLength != 0 && textBox30.TextLength != 0)
					SetAnzWertOver();

				if(textBox32.TextLength != 0 && textBox31.TextLength != 0 && textBox29.TextLength != 0)
					SetAnzWertUnder();

				textBox31.Text	= String.Format("{0:d}", comboBox4.SelectedIndex );
                SetupSetUserValMe();
			}
		}

		private void textBox31_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Non-integer text is cleared. Otherwise the over value is recomputed if textBox32 and
		/// textBox31 have text.
		/// </summary>
		private void textBox30_TextChanged(object sender, System.EventArgs e)
		{
			int Temp = 0;

			if(!int.TryParse(textBox30.Text, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out Temp))
			{
				textBox30.Clear();
				textBox30.Focus();
				return;
			}

			if(textBox32.TextLength != 0 && textBox31.TextLength != 0 && textBox30.TextLength != 0)
				SetAnzWertOver();
		}

		/// <summary>
		/// Non-integer text is cleared. Otherwise the under value is recomputed if textBox32 and
		/// textBox31 have text.
		/// </summary>
		private void textBox29_TextChanged(object sender, System.EventArgs e)
		{
			int Temp = 0;

			if(!int.TryParse(textBox29.Text, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out Temp))
			{
				textBox29.Clear();
				textBox29.Focus();
				return;
			}
			if(textBox32.TextLength != 0 && textBox31.TextLength != 0 && textBox29.TextLength != 0)
				SetAnzWertUnder();
		}

		#region NDigits 1-30
		/// <summary>
		/// While read_setup_temp is set, toggling from loaded data does not call SetAnzME_Show.
		/// Each handler below follows the same rule.
		/// </summary>
		private void checkBox21_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!Module1.read_setup_temp)
				SetAnzME_Show();
		}

		private void checkBox22_CheckedChanged(object sender, System.EventArgs e){if(!Module1.read_setup_temp)SetAnzME_Show();}
		private void checkBox23_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		private void checkBox24_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		private void checkBox25_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		private void checkBox26_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		private void checkBox27_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		private void checkBox28_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		private void checkBox29_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		private void checkBox30_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		private void checkBox31_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		private void checkBox32_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		private void checkBox33_CheckedChanged(object sender, System.EventArgs e){ if(!Module1.read_setup_temp)SetAnzME_Show(); }
		#endregion NDigits 1-30

		private void checkBox20_CheckedChanged_1(object sender, System.EventArgs e)
		{
			if(!Module1.read_setup_temp)
				SetAnzME_Show();
		}

		/// <summary>
		/// Replaces comboBox1's first entry with the typed text and restores the index afterwards,
		/// because removing that entry can change the selection. comboBox1 must already hold at
		/// least one entry, or RemoveAt(0) throws.
		/// </summary>
		private void textBox24_TextChanged(object sender, System.EventArgs e)
		{
			int SelectedItem = comboBox1.SelectedIndex;

			comboBox1.Items.RemoveAt(0);
			comboBox1.Items.Insert(0,textBox24.Text);

			checkBox20.Text = textBox24.Text;
			comboBox1.SelectedIndex = SelectedItem;

			if(textBox23.Text.Length != 0)
                SetupSetUserValMe();
		}

		/// <summary>
		/// Pads the text to four characters with spaces, so "kg" becomes "kg  ". Empty text becomes
		/// "USER". label24 is then rebuilt as "1 &lt;comboBox1 text&gt; = &lt;textBox23 with three
		/// decimals&gt; &lt;padded text&gt;".
		/// </summary>
		private void textBox24_Leave(object sender, System.EventArgs e)
		{
			double t;
			string newnumber;

            if (textBox24.Text.Length == 0)
				textBox24.Text	= "USER";
			if (textBox24.Text.Length == 1)
				textBox24.Text	= textBox24.Text + "   ";
			if (textBox24.Text.Length == 2)
				textBox24.Text	= textBox24.Text + "  ";
            if (textBox24.Text.Length == 3)
				textBox24.Text	= textBox24.Text + " ";

			comboBox1.Items.RemoveAt(0);
			comboBox1.Items.Insert(0, textBox24.Text);

			checkBox20.Text = textBox24.Text;
            SetupSetUserValMe();

			try
			{ t = System.Double.Parse(textBox23.Text, System.Globalization.NumberStyles.Float); }
			catch(System.Exception)
			{ t = Convert.ToDouble(textBox23.Text); }

			newnumber = string.Format("{0:f3}", t);
			label24.Text = "1" + " " + comboBox1.Text + " = " + newnumber + " " + textBox24.Text;
		}

		/// <summary>
		/// Any edit marks the calibration as changed. textBox53 shows the value as eight hex
		/// digits, so 255 becomes 000000FF and -1 becomes FFFFFFFF.
		/// </summary>
		private void textBox42_TextChanged(object sender, System.EventArgs e)
		{
			int Val;
			if(textBox42.Text.Length != 0)
			{
				Module1.change_last_calib = true;
				CalcSens();
				if(textBox42.Text.Length>0)
				{
					Val= Convert.ToInt32(textBox42.Text);
					textBox53.Text=String.Format("{0:X8}",Val);
				}
			}
		}

		private void textBox41_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox41.Text.Length != 0)
			{
				Module1.change_last_calib = true;
				CalcSens();
			}
		}

		/// <summary>
		/// The hex copy into textBox35 happens only when textBox42, not textBox44, has text. The
		/// same check on textBox42 guards the handlers below.
		/// </summary>
		private void textBox44_TextChanged(object sender, System.EventArgs e)
		{
			int Val;
			if(textBox44.Text.Length != 0)
			{
				Module1.change_last_calib = true;
				CalcSens();
				if(textBox42.Text.Length>0)
				{
					Val= Convert.ToInt32(textBox44.Text);
					textBox35.Text=String.Format("{0:X8}",Val);
				}
			}
		}

		private void textBox43_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox43.Text.Length != 0)
			{
				Module1.change_last_calib = true;
				CalcSens();
			}
		}

		/// <summary>
		/// Marks the calibration as changed without calling CalcSens, unlike the textBox41 to 44
		/// handlers.
		/// </summary>
		private void textBox46_TextChanged(object sender, System.EventArgs e)
		{
			int Val;
			if(textBox46.Text.Length != 0)
			{
				Module1.change_last_calib = true;
				if(textBox42.Text.Length>0)
				{
					Val= Convert.ToInt32(textBox46.Text);
					textBox33.Text=String.Format("{0:X8}",Val);
				}
			}
		}

		private void textBox45_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox45.Text.Length != 0){Module1.change_last_calib = true; }
		}

		private void textBox48_TextChanged(object sender, System.EventArgs e)
		{
			int Val;
			if(textBox48.Text.Length != 0)
			{
				Module1.change_last_calib = true;
				if(textBox42.Text.Length>0)
				{
					Val= Convert.ToInt32(textBox48.Text);
					textBox66.Text=String.Format("{0:X8}",Val);
				}
			}
		}

		private void textBox47_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox47.Text.Length != 0){Module1.change_last_calib = true;}
		}

		private void textBox50_TextChanged(object sender, System.EventArgs e)
		{
			int Val;
			if(textBox50.Text.Length != 0)
			{
				Module1.change_last_calib = true;
				if(textBox42.Text.Length>0)
				{
					Val= Convert.ToInt32(textBox50.Text);
					textBox65.Text=String.Format("{0:X8}",Val);
				}
			}
		}

		private void textBox49_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox49.Text.Length != 0){Module1.change_last_calib = true;}
		}

		private void textBox52_TextChanged(object sender, System.EventArgs e)
		{
			int Val;
			if(textBox52.Text.Length != 0)
			{
				Module1.change_last_calib = true;
				if(textBox42.Text.Length>0)
				{
					Val= Convert.ToInt32(textBox52.Text);
					textBox54.Text=String.Format("{0:X8}",Val);
				}
			}
		}

		private void textBox51_TextChanged(object sender, System.EventArgs e)
		{
			if(textBox51.Text.Length != 0){Module1.change_last_calib = true;}

		}

		/// <summary>
		/// SetSTComboB has to run before SetSTCheckB, because the check boxes are derived from
		/// comboBox10's index in the rebuilt list.
		/// </summary>
		private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(textBox32.TextLength != 0 && textBox31.TextLength != 0 && Module1.set_digits == false)
				SetAnzWert();

			if(textBox32.TextLength != 0 && textBox31.TextLength != 0 && textBox30.TextLength != 0)
				SetAnzWertOver();

			if(textBox32.TextLength != 0 && textBox31.TextLength != 0 && textBox29.TextLength != 0)
				SetAnzWertUnder();

			SetSTComboB();
			SetSTCheckB();
            SetupSetUserValMe();

			textBox31.Text	= String.Format("{0:d}", comboBox4.SelectedIndex ); 
		}

		/// <summary>
		/// A double-click shows panel1 only in supervisor mode.
		/// </summary>
		private void panel6_DoubleClick(object sender, System.EventArgs e)
		{
			if(Module1.supervisor)
				panel1.Visible = true;
		}

		/// <summary>
		/// SetupNextMB runs and Module1.Sleep(1000) follows, before the setup is read back and
		/// shown.
		/// </summary>
		private void button18_Click(object sender, System.EventArgs e)
		{
			SetupNextMB();
			Module1.Sleep(1000); 

			// The loading flag is raised only while the read fills the controls.
			Module1.read_setup_temp = true;
			ReadSetup();
			ShowSetupData();
			Module1.read_setup_temp = false;

			if(button3.Enabled == false)
				button3.Enabled = true;
		}

		/// <summary>
		/// The same sequence as button18, with SetupNewMB as the first step.
		/// </summary>
		private void button19_Click_1(object sender, System.EventArgs e)
		{
			SetupNewMB();
			Module1.Sleep(1000);

			Module1.read_setup_temp = true;
			ReadSetup();
			ShowSetupData();
			Module1.read_setup_temp = false;

			if(button3.Enabled == false)
				button3.Enabled = true;
		}

		/// <summary>
		/// Indexes 0 and 1 force radioButton2 and lock both buttons. Index 2 unlocks them without
		/// changing the choice.
		/// </summary>
		private void comboBox5_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBox5.SelectedIndex == 0 || comboBox5.SelectedIndex == 1)
			{
				radioButton2.Checked = true;
				radioButton1.Enabled = false;
				radioButton2.Enabled = false;
			}
			if(comboBox5.SelectedIndex == 2)
			{
				radioButton1.Enabled = true;
				radioButton2.Enabled = true;
			}
		}

		/// <summary>
		/// Non-integer text is cleared and focus returned, and nothing else happens.
		/// </summary>
		private void textBox3_TextChanged(object sender, System.EventArgs e)
		{
			int Temp = 0;

			if(!int.TryParse(textBox3.Text, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out Temp))
			{
				textBox3.Clear();
				textBox3.Focus();
				return;
			}
		}

		private void textBox5_TextChanged(object sender, System.EventArgs e)
		{
			int Temp = 0;

			if(!int.TryParse(textBox5.Text, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out Temp))
			{
				textBox5.Clear();
				textBox5.Focus();
				return;
			}
		}

		/// <summary>
		/// The integer check applies only to device 3, UIR120_420, UIR120_20 and UI1. On other
		/// devices any text is accepted.
		/// </summary>
		private void textBox2_TextChanged(object sender, System.EventArgs e)
		{
			int Temp = 0;

			if(Module1.device == 3 || Module1.device == Module1.UIR120_420 || Module1.device == Module1.UIR120_20 || Module1.device == Module1.UI1)
			{
				if(!int.TryParse(textBox2.Text, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out Temp))
				{
					textBox2.Clear();
					textBox2.Focus();
					return;
				}
			}
		}

		/// <summary>
		/// The page index compared here is 3 in supervisor mode and 2 otherwise. On device 7 that
		/// page hides button2 and button3, and page 0 shows them. On any other device page 0 hides
		/// them. Every other case shows both buttons.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int ix_tabpage=0;

			if(Module1.supervisor)
				ix_tabpage=3;
			else
				if(Module1.supervisor == false)
					ix_tabpage=2;

            if (Module1.device == 7 && tabControl1.SelectedIndex == ix_tabpage)
			{
				button2.Visible=false;
				button3.Visible=false;
			}
			else if(tabControl1.SelectedIndex == 0)
			{
                if (Module1.device == 7)
				{
					button2.Visible=true;
					button3.Visible=true;
				}
				else
				{
					button2.Visible=false;
					button3.Visible=false;
				}
			}
			else
			{
				button2.Visible=true;
				button3.Visible=true;
			}
		}
        #endregion Gui events
    }
}
