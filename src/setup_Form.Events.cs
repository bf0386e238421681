/*
 * Event handlers for the setup form. Two combo boxes each map their selected index onto one box of
 * a check-box group: indices 0 and 8 lock the group with a single box checked, and other indices
 * enable the group and check the matching box. comboBox201 picks its group from Module1.device and
 * Module1.ae703_pm. Handlers on checkBox220 to checkBox235 rerun SetAnzME_Show unless
 * Module1.read_setup_temp is set, so the combo handler's own Checked changes can trigger it too.
 * Other handlers validate textBox67, toggle controls from check boxes, and record keyboard
 * modifiers in Module1.bits_nUD2.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace TALRITIX
{
	public partial class setup_Form : Form
	{
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SetupSetUserValMe runs before any check box is touched, so it sees the check states
			// left by the previous selection.
			SetupSetUserValMe();
			// Index 8 leaves checkBox28 as the only checked box, with the whole group disabled.
			// The next block skips index 8, so the group and textBox23 keep this state.
			if (comboBox1.SelectedIndex == 8)
			{
				checkBox20.Enabled = false;
				checkBox20.Checked = false;
				checkBox21.Enabled = false;
				checkBox21.Checked = false;
				checkBox22.Enabled = false;
				checkBox22.Checked = false;
				checkBox23.Enabled = false;
				checkBox23.Checked = false;
				checkBox24.Enabled = false;
				checkBox24.Checked = false;
				checkBox25.Enabled = false;
				checkBox25.Checked = false;
				checkBox26.Enabled = false;
				checkBox26.Checked = false;
				checkBox27.Enabled = false;
				checkBox27.Checked = false;
				checkBox29.Enabled = false;
				checkBox29.Checked = false;
				checkBox30.Enabled = false;
				checkBox30.Checked = false;
				checkBox31.Enabled = false;
				checkBox31.Checked = false;
				checkBox32.Enabled = false;
				checkBox32.Checked = false;
				checkBox33.Enabled = false;
				checkBox33.Checked = false;
				checkBox28.Enabled = false;
				checkBox28.Checked = true;
			}
			else
			{
				// Only Enabled is restored here. Check states left by an earlier selection stay as
				// they were.
				checkBox20.Enabled = true;
				checkBox21.Enabled = true;
				checkBox22.Enabled = true;
				checkBox23.Enabled = true;
				checkBox24.Enabled = true;
				checkBox25.Enabled = true;
				checkBox26.Enabled = true;
				checkBox27.Enabled = true;
				checkBox28.Enabled = true;
				checkBox29.Enabled = true;
				checkBox30.Enabled = true;
				checkBox31.Enabled = true;
				checkBox32.Enabled = true;
				checkBox33.Enabled = true;
			}
			// Index 0 mirrors the index 8 case, but checkBox20 is the locked, checked box.
			// checkBox28 stays enabled and keeps its current check state.
			if (comboBox1.SelectedIndex == 0)
			{
				textBox23.Enabled = false;
				// The value is fixed while the box is disabled, and it is hidden further down for
				// this index.
				textBox23.Text = "1,00000";
				checkBox20.Enabled = false;
				checkBox20.Checked = true;
				checkBox21.Enabled = false;
				checkBox21.Checked = false;
				checkBox22.Enabled = false;
				checkBox22.Checked = false;
				checkBox23.Enabled = false;
				checkBox23.Checked = false;
				checkBox24.Enabled = false;
				checkBox24.Checked = false;
				checkBox25.Enabled = false;
				checkBox25.Checked = false;
				checkBox26.Enabled = false;
				checkBox26.Checked = false;
				checkBox27.Enabled = false;
				checkBox27.Checked = false;
				checkBox29.Enabled = false;
				checkBox29.Checked = false;
				checkBox30.Enabled = false;
				checkBox30.Checked = false;
				checkBox31.Enabled = false;
				checkBox31.Checked = false;
				checkBox32.Enabled = false;
				checkBox32.Checked = false;
				checkBox33.Enabled = false;
				checkBox33.Checked = false;
				checkBox28.Enabled = true;
			}
			else if (comboBox1.SelectedIndex != 8)
			{
				// This re-enables what the first block already enabled for every index except 8,
				// and also unlocks textBox23.
				textBox23.Enabled = true;
				checkBox20.Enabled = true;
				checkBox21.Enabled = true;
				checkBox22.Enabled = true;
				checkBox23.Enabled = true;
				checkBox24.Enabled = true;
				checkBox25.Enabled = true;
				checkBox26.Enabled = true;
				checkBox27.Enabled = true;
				checkBox28.Enabled = true;
				checkBox29.Enabled = true;
				checkBox30.Enabled = true;
				checkBox31.Enabled = true;
				checkBox32.Enabled = true;
				checkBox33.Enabled = true;
			}
			// Index n checks one box, from checkBox20 for 0 through checkBox32 for 12. Other
			// indices check no box here. Except at 0 and 8, boxes that were already checked stay
			// checked. For example, index 3 checks checkBox23 and leaves every other box
			// unchanged.
			switch (comboBox1.SelectedIndex)
			{
			case 0:
				checkBox20.Checked = true;
				break;
			case 1:
				checkBox21.Checked = true;
				break;
			case 2:
				checkBox22.Checked = true;
				break;
			case 3:
				checkBox23.Checked = true;
				break;
			case 4:
				checkBox24.Checked = true;
				break;
			case 5:
				checkBox25.Checked = true;
				break;
			case 6:
				checkBox26.Checked = true;
				break;
			case 7:
				checkBox27.Checked = true;
				break;
			case 8:
				checkBox28.Checked = true;
				break;
			case 9:
				checkBox29.Checked = true;
				break;
			case 10:
				checkBox30.Checked = true;
				break;
			case 11:
				checkBox31.Checked = true;
				break;
			case 12:
				checkBox32.Checked = true;
				break;
			}
			// The label and textBox23 are shown for every index except 0. Only comboBox1's own
			// index is checked here, unlike the comboBox201 handler.
			if (comboBox1.SelectedIndex == 0)
			{
				label107.Visible = false;
				textBox23.Visible = false;
				label24.Visible = false;
			}
			else
			{
				label107.Visible = true;
				textBox23.Visible = true;
				label24.Visible = true;
			}
		}

		private void textBox67_TextChanged(object sender, EventArgs e)
		{
			// A null provider means the current culture decides the decimal and group separators.
			// Text that does not parse, including an empty box or a partial entry such as "-",
			// clears the box and keeps focus on it.
			if (!(double.TryParse(textBox67.Text, NumberStyles.Float, null, out double _)))
			{
				textBox67.Clear();
				textBox67.Focus();
			}
			else
			{
				// Only text that parses as a number leads to a recalculation.
				CalcSensADCVal();
			}
		}

		private void button26_Click_1(object sender, EventArgs e)
		{
			// The read has to finish before the show call, which displays what was read.
			SetupBA66xEEPROMRead();
			SetupBA66xShowData();
		}

		private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void comboBox8_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void textBox67_MouseHover(object sender, EventArgs e)
		{
		}

		private void checkBox8_CheckedChanged(object sender, EventArgs e)
		{
			// textBox113 can be edited only while checkBox8 is checked.
			if (checkBox8.Checked)
			{
				textBox113.Enabled = true;
			}
			else if (!checkBox8.Checked)
			{
				textBox113.Enabled = false;
			}
		}

		private void comboBox10_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Every selection change runs both calls, in this order.
			SetSTFactor();
			SetSTCheckB();
		}

		private void checkBox220_CheckedChanged(object sender, EventArgs e)
		{
			// While Module1.read_setup_temp is true, the change does not trigger SetAnzME_Show.
			// The same guard repeats in each handler up to checkBox235.
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox221_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox222_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox223_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox224_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox225_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox226_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox227_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox228_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox229_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox230_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox231_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox232_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox233_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox234_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void checkBox235_CheckedChanged(object sender, EventArgs e)
		{
			if (!Module1.read_setup_temp)
			{
				SetAnzME_Show();
			}
		}

		private void comboBox201_SelectedIndexChanged(object sender, EventArgs e)
		{
			// As in comboBox1's handler, SetupSetUserValMe runs before the check boxes change.
			SetupSetUserValMe();
			// The group logic applies only when Module1.device is 1. Module1.ae703_pm picks
			// between checkBox20 to checkBox33 and checkBox220 to checkBox235.
			if (Module1.device == 1u)
			{
				if (!Module1.ae703_pm)
				{
					// Unlike comboBox1's handler, index 8 here leaves checkBox28 enabled as well
					// as checked.
					if (comboBox201.SelectedIndex == 8)
					{
						checkBox20.Enabled = false;
						checkBox20.Checked = false;
						checkBox21.Enabled = false;
						checkBox21.Checked = false;
						checkBox22.Enabled = false;
						checkBox22.Checked = false;
						checkBox23.Enabled = false;
						checkBox23.Checked = false;
						checkBox24.Enabled = false;
						checkBox24.Checked = false;
						checkBox25.Enabled = false;
						checkBox25.Checked = false;
						checkBox26.Enabled = false;
						checkBox26.Checked = false;
						checkBox27.Enabled = false;
						checkBox27.Checked = false;
						checkBox29.Enabled = false;
						checkBox29.Checked = false;
						checkBox30.Enabled = false;
						checkBox30.Checked = false;
						checkBox31.Enabled = false;
						checkBox31.Checked = false;
						checkBox32.Enabled = false;
						checkBox32.Checked = false;
						checkBox33.Enabled = false;
						checkBox33.Checked = false;
						checkBox28.Enabled = true;
						checkBox28.Checked = true;
					}
					else
					{
						checkBox20.Enabled = true;
						checkBox21.Enabled = true;
						checkBox22.Enabled = true;
						checkBox23.Enabled = true;
						checkBox24.Enabled = true;
						checkBox25.Enabled = true;
						checkBox26.Enabled = true;
						checkBox27.Enabled = true;
						checkBox28.Enabled = true;
						checkBox29.Enabled = true;
						checkBox30.Enabled = true;
						checkBox31.Enabled = true;
						checkBox32.Enabled = true;
						checkBox33.Enabled = true;
					}
				}
				else if (Module1.ae703_pm)
				{
					// Each Checked change in this group raises CheckedChanged. Unless
					// Module1.read_setup_temp is set, the handlers above then call SetAnzME_Show
					// once for every box that actually changes.
					if (comboBox201.SelectedIndex == 8)
					{
						checkBox220.Enabled = false;
						checkBox220.Checked = false;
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
						checkBox229.Enabled = false;
						checkBox229.Checked = false;
						checkBox230.Enabled = false;
						checkBox230.Checked = false;
						checkBox231.Enabled = false;
						checkBox231.Checked = false;
						checkBox232.Enabled = false;
						checkBox232.Checked = false;
						checkBox233.Enabled = false;
						checkBox233.Checked = false;
						checkBox234.Enabled = false;
						checkBox234.Checked = false;
						checkBox235.Enabled = false;
						checkBox235.Checked = false;
						// checkBox228 is the locked-in box for index 8 in this group, and it stays
						// enabled.
						checkBox228.Enabled = true;
						checkBox228.Checked = true;
					}
					else
					{
						checkBox220.Enabled = true;
						checkBox221.Enabled = true;
						checkBox222.Enabled = true;
						checkBox223.Enabled = true;
						checkBox224.Enabled = true;
						checkBox225.Enabled = true;
						checkBox226.Enabled = true;
						checkBox227.Enabled = true;
						checkBox228.Enabled = true;
						checkBox229.Enabled = true;
						checkBox230.Enabled = true;
						checkBox231.Enabled = true;
						checkBox232.Enabled = true;
						checkBox233.Enabled = true;
						checkBox234.Enabled = true;
						checkBox235.Enabled = true;
					}
				}
			}
			// The textBox23 lock at index 0 applies whatever the device value, but the check-box
			// groups change only when Module1.device is 1.
			if (comboBox201.SelectedIndex == 0)
			{
				textBox23.Enabled = false;
				textBox23.Text = "1,00000";
				if (Module1.device == 1u)
				{
					if (!Module1.ae703_pm)
					{
						checkBox20.Enabled = false;
						checkBox20.Checked = true;
						checkBox21.Enabled = false;
						checkBox21.Checked = false;
						checkBox22.Enabled = false;
						checkBox22.Checked = false;
						checkBox23.Enabled = false;
						checkBox23.Checked = false;
						checkBox24.Enabled = false;
						checkBox24.Checked = false;
						checkBox25.Enabled = false;
						checkBox25.Checked = false;
						checkBox26.Enabled = false;
						checkBox26.Checked = false;
						checkBox27.Enabled = false;
						checkBox27.Checked = false;
						checkBox29.Enabled = false;
						checkBox29.Checked = false;
						checkBox30.Enabled = false;
						checkBox30.Checked = false;
						checkBox31.Enabled = false;
						checkBox31.Checked = false;
						checkBox32.Enabled = false;
						checkBox32.Checked = false;
						checkBox33.Enabled = false;
						checkBox33.Checked = false;
						checkBox28.Enabled = true;
					}
					else
					{
						checkBox220.Enabled = false;
						checkBox220.Checked = true;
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
						checkBox229.Enabled = false;
						checkBox229.Checked = false;
						checkBox230.Enabled = false;
						checkBox230.Checked = false;
						checkBox231.Enabled = false;
						checkBox231.Checked = false;
						checkBox232.Enabled = false;
						checkBox232.Checked = false;
						checkBox233.Enabled = false;
						checkBox233.Checked = false;
						checkBox234.Enabled = false;
						checkBox234.Checked = false;
						checkBox235.Enabled = false;
						checkBox235.Checked = false;
						checkBox228.Enabled = true;
					}
				}
			}
			else if (comboBox201.SelectedIndex != 8)
			{
				// This branch enables only the checkBox220 group and does so for any device. When
				// the device is 1 and Module1.ae703_pm is false, the first block already enabled
				// the checkBox20 group.
				textBox23.Enabled = true;
				checkBox220.Enabled = true;
				checkBox221.Enabled = true;
				checkBox222.Enabled = true;
				checkBox223.Enabled = true;
				checkBox224.Enabled = true;
				checkBox225.Enabled = true;
				checkBox226.Enabled = true;
				checkBox227.Enabled = true;
				checkBox228.Enabled = true;
				checkBox229.Enabled = true;
				checkBox230.Enabled = true;
				checkBox231.Enabled = true;
				checkBox232.Enabled = true;
				checkBox233.Enabled = true;
				checkBox234.Enabled = true;
				checkBox235.Enabled = true;
			}
			// Both switches follow comboBox201, the combo whose selection locked the boxes above.
			if (Module1.device == 1u)
			{
				if (!Module1.ae703_pm)
				{
					// Same mapping as comboBox1's switch, from index 0 to checkBox20 through index
					// 12 to checkBox32.
					switch (comboBox201.SelectedIndex)
					{
					case 0:
						checkBox20.Checked = true;
						break;
					case 1:
						checkBox21.Checked = true;
						break;
					case 2:
						checkBox22.Checked = true;
						break;
					case 3:
						checkBox23.Checked = true;
						break;
					case 4:
						checkBox24.Checked = true;
						break;
					case 5:
						checkBox25.Checked = true;
						break;
					case 6:
						checkBox26.Checked = true;
						break;
					case 7:
						checkBox27.Checked = true;
						break;
					case 8:
						checkBox28.Checked = true;
						break;
					case 9:
						checkBox29.Checked = true;
						break;
					case 10:
						checkBox30.Checked = true;
						break;
					case 11:
						checkBox31.Checked = true;
						break;
					case 12:
						checkBox32.Checked = true;
						break;
					}
				}
				if (Module1.ae703_pm)
				{
					// This group has one case per box, from index 0 to checkBox220 through index
					// 15 to checkBox235.
					switch (comboBox201.SelectedIndex)
					{
					case 0:
						checkBox220.Checked = true;
						break;
					case 1:
						checkBox221.Checked = true;
						break;
					case 2:
						checkBox222.Checked = true;
						break;
					case 3:
						checkBox223.Checked = true;
						break;
					case 4:
						checkBox224.Checked = true;
						break;
					case 5:
						checkBox225.Checked = true;
						break;
					case 6:
						checkBox226.Checked = true;
						break;
					case 7:
						checkBox227.Checked = true;
						break;
					case 8:
						checkBox228.Checked = true;
						break;
					case 9:
						checkBox229.Checked = true;
						break;
					case 10:
						checkBox230.Checked = true;
						break;
					case 11:
						checkBox231.Checked = true;
						break;
					case 12:
						checkBox232.Checked = true;
						break;
					case 13:
						checkBox233.Checked = true;
						break;
					case 14:
						checkBox234.Checked = true;
						break;
					case 15:
						checkBox235.Checked = true;
						break;
					}
					if (Module1.device == 1u && Module1.ae703_pm)
					{
						// The switch value is the index minus one. Index 8 gives 7 and runs
						// SetupUnsetAllMePM. Indices 9, 10, 12, 13 and 14 run SetupSetTorqMePM.
						// Indices 1 to 7, 11 and 15 run SetupSetNormMePM. Index 0 gives -1 and
						// runs none of them.
						switch (comboBox201.SelectedIndex - 1)
						{
						case 0:
						case 1:
						case 2:
						case 3:
						case 4:
						case 5:
						case 6:
						case 10:
						case 14:
							SetupSetNormMePM();
							break;
						case 7:
							SetupUnsetAllMePM();
							break;
						case 8:
						case 9:
						case 11:
						case 12:
						case 13:
							SetupSetTorqMePM();
							break;
						}
					}
				}
			}
			// Unlike comboBox1's handler, this one uses both combos. The label and textBox23
			// appear only when neither combo is at index 0. For example, comboBox1 at 0 with
			// comboBox201 at 5 hides them.
			if (comboBox1.SelectedIndex != 0 && comboBox201.SelectedIndex != 0)
			{
				label107.Visible = true;
				textBox23.Visible = true;
				label24.Visible = true;
			}
			else
			{
				label107.Visible = false;
				textBox23.Visible = false;
				label24.Visible = false;
			}
		}

		private void checkBox6_CheckedChanged(object sender, EventArgs e)
		{
			// Checking enables panel12 and both buttons. Unchecking sets only panel12, so the
			// Enabled properties of button26 and button27 keep their last values.
			if (checkBox6.Checked)
			{
				panel12.Enabled = true;
				button26.Enabled = true;
				button27.Enabled = true;
			}
			else
			{
				panel12.Enabled = false;
			}
		}

		private void setup_Form_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		private void comboBox11_SelectedIndexChanged(object sender, EventArgs e)
		{
			int selectedIndex = comboBox11.SelectedIndex;
			// The index is written in decimal. With no selection, SelectedIndex is -1 and the box
			// shows "-1".
			textBox114.Text = $"{selectedIndex:d}";
		}

		private void numericUpDown2_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void setup_Form_KeyDown(object sender, KeyEventArgs e)
		{
			// The mask is rebuilt on every key press, so modifiers from an earlier key do not
			// carry over. Control adds 1, Alt adds 2 and Shift adds 4. For example, Ctrl+Shift
			// gives 5.
			Module1.bits_nUD2 = 0;
			if (e.Control)
			{
				Module1.bits_nUD2 |= 1;
			}
			if (e.Alt)
			{
				Module1.bits_nUD2 |= 2;
			}
			if (e.Shift)
			{
				Module1.bits_nUD2 |= 4;
			}
		}

		private void setup_Form_KeyPress(object sender, KeyPressEventArgs e)
		{
			// KeyPress follows KeyDown for character keys. For those keys, the mask built in
			// KeyDown lasts only until this reset.
			Module1.bits_nUD2 = 0;
		}

		/// <summary>
		/// When disposing, DisposeComponents runs first. The finally block makes sure the base
		/// disposal still happens even if DisposeComponents throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				// With disposing false, only the base class disposes. DisposeComponents is not
				// called on this path.
				base.Dispose(false);
			}
		}
	}
}
