/*
 * A user control that pairs a label with a drop-down of field choices and an optional checkbox,
 * for mapping one field. When UpdateValue shows the checkbox, the label and list are enabled only
 * while it is checked, and FieldValue returns null while it is unchecked. When the checkbox is
 * hidden, the list is always usable and Required decides whether a choice is needed. updateenabled
 * and updatefont recompute state from checkbox visibility, Checked and Required, so setters call
 * them after changing any of these. SetFields should run before any selection, since it rebuilds
 * the list.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace ImportField
{
    // Some user defined event declarations
    public partial class Fieldcontrol : UserControl
    {
        /// <summary>
        /// Set to true in the constructor; it only matters while the checkbox is hidden, where
        /// HasRequired and updatefont read it.
        /// </summary>
        private bool fieldIsRequired;

        public event EventHandler CheckChanged;

        public Fieldcontrol()
        {
            InitializeComponent();
            fieldIsRequired = true;
            // The list is a fixed drop-down while the control is enabled and switches to Simple
            // style while disabled; Fieldcontrol_EnabledChanged repeats this on every later
            // change.
            if (this.Enabled == true)
                cboField.DropDownStyle = ComboBoxStyle.DropDownList;
            else
                cboField.DropDownStyle = ComboBoxStyle.Simple;
        }

        public bool Required
        {
            get
            {
                return fieldIsRequired;
            }
            set
            {
                fieldIsRequired = value;
                updatefont();
            }
        }

        public bool UpdateValue
        {
            get
            {
                return chkUpdate.Visible;
            }
            set
            {
                chkUpdate.Visible = value;
                // Clearing the selection means FieldValue and HasRequired see no choice until the
                // user picks again in the new mode.
                cboField.SelectedIndex = -1;
                updatefont();
                updateenabled();
            }
        }

        public object FieldValue
        {
            get
            {
                // Example: with the checkbox visible but unchecked, this returns null even if an
                // item is selected; with it hidden, the selection is returned whatever Checked
                // holds.
                if (chkUpdate.Visible == true && chkUpdate.Checked == true)
                    return cboField.SelectedItem;
                else if (chkUpdate.Visible == false)
                    return cboField.SelectedItem;
                else
                    return null; 
            }
            set
            {
                cboField.SelectedItem = value;
            }
        }

        public string FieldLabel
        {
            get
            {
                return lblField.Text;
            }
            set
            {
                lblField.Text = value;
            }
        }

        public bool AlwaysChecked
        {
            get
            {
                return !chkUpdate.Enabled;
            }
            // True locks the checkbox checked and false unlocks and unchecks it; if Checked
            // actually changes, chkUpdate_CheckedChanged updates the enabled state and raises
            // CheckChanged.
            set
            {
                if (value)
                {
                    chkUpdate.Enabled = false;
                    chkUpdate.Checked = true;
                }
                else
                {
                    chkUpdate.Enabled = true;
                    chkUpdate.Checked = false;
                }
            }
        }

        public bool Checked
        {
            get
            {
                return chkUpdate.Checked;
            }
            set
            {
                chkUpdate.Checked = value;
            }
        }

        /// <summary>
        /// Index 0 is always an empty entry, so items from FieldList start at index 1 and index 0
        /// means no choice.
        /// </summary>
        public void SetFields(System.Collections.ArrayList FieldList)
        {
            cboField.Items.Clear();
            cboField.Items.Add("");


            foreach (object  s in FieldList)
            {
                cboField.Items.Add(s);
            }
        }

        /// <summary>
        /// Example: visible, checked, index 0 gives false; hidden, not required, index -1 gives
        /// true; hidden, required, index 2 gives true.
        /// </summary>
        public bool HasRequired()
        {
            if (chkUpdate.Visible == true)
            {
                //only test selection if it is checked
                if (chkUpdate.Checked == true && cboField.SelectedIndex <= 0)
                    return false;
                else
                    return true;
            }
            else
            {
                // required test
                if (fieldIsRequired && cboField.SelectedIndex <= 0)
                    return false;
                else
                    return true;
            }
        }

        private void chkUpdate_CheckedChanged(object sender, EventArgs e)
        {
            // Enabled state is updated before subscribers are told, so their handlers already see
            // the new state.
            updateenabled();

            //Fire event to anyone interested
            if (CheckChanged != null)
                CheckChanged(this, e);
        }

        private void updateenabled()
        {
            if (chkUpdate.Visible == true)
            {
                if (chkUpdate.Checked == true)
                {
                    lblField.Enabled = true;
                    cboField.Enabled = true;
                }
                else
                {
                    lblField.Enabled = false;
                    cboField.Enabled = false;
                }
            }
            else
            {
                lblField.Enabled = true;
                cboField.Enabled = true;
            }
        }

        private void updatefont()
        {
            if (chkUpdate.Visible == true)
            {
                // In update mode the label is always regular; italic marks an optional field only
                // when the checkbox is hidden.
                lblField.Font = new Font(lblField.Font.FontFamily, lblField.Font.Size, FontStyle.Regular);
            }
            else
            {
                if (fieldIsRequired == false)
                    lblField.Font = new Font(lblField.Font.FontFamily, lblField.Font.Size, FontStyle.Italic);
                else
                    lblField.Font = new Font(lblField.Font.FontFamily, lblField.Font.Size, FontStyle.Regular);
            }
        }

        public void Reset()
        {
            // If the box was checked, unchecking it raises CheckChanged and disables the label and
            // list while the checkbox is visible.
            cboField.SelectedIndex = -1;
            chkUpdate.Checked = false;
        }

        private void Fieldcontrol_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled == true)
                cboField.DropDownStyle = ComboBoxStyle.DropDownList;
            else
                cboField.DropDownStyle = ComboBoxStyle.Simple;
        }

        public void SetText(string newtext)
        {
            cboField.Text = newtext;
        }
    }
}
