/*
 * Lets the user pick a subset of wells and choose new well and water-level flags, then hands those
 * choices back to the caller through read-only properties. The constructor copies the caller's
 * wells into the list, all checked. Checkbox and radio handlers fill combo boxes from the database
 * through HObODataBase when their section is turned on, and clear them when it is turned off. The
 * flag properties turn the current selections into strings through the same database calls. Update
 * and Cancel only hide the form and set the canceled state, so the caller reads the properties
 * after the dialog returns.
 */
using System;
using System.Windows.Forms;

namespace HObO
{
  public partial class frmSetMultiFlags : Form
  {
    /// <summary>
    /// Database passed to every HObODataBase call; when it is an empty string, the add-flag buttons
    /// return without doing anything.
    /// </summary>
    string currentdb;
    bool canceled;

    public frmSetMultiFlags(string HObOdb, CheckedListBox.CheckedItemCollection welllist)
    {
      InitializeComponent();

      currentdb = HObOdb;

      // Populate the checklistbox with all the wells:
      foreach (object item in welllist)
      {
        chklstWells.Items.Add(item, true);
      }

      // Starts true, so any exit other than Update counts as canceled; only cmdUpdate_Click sets
      // it to false.
      canceled = true;

    }


    // Variables that the main form will use to get the user response from this form:
    public bool UserCanceled { get { return canceled; } }
    public bool WellFlagged { get { return chkNewWellFlag.Checked; } }
    public bool WLFlagged { get { return chkNewWLs.Checked; } }
    public string NewWellFlag
    {
      get
      {
        // When the box is unchecked the combo box has been cleared, so an empty string is returned
        // instead of asking the database.
        if (chkNewWellFlag.Checked)
        {
          HObODataBase db = new HObODataBase();
          return db.GetWellString(currentdb, cboNewWellFlag);
        }
        else
        {
          return "";
        }
      }
    }
    public string NewPrimaryFlag {
      get {
        // The primary and secondary flags are both gated by the single water-level checkbox.
        if (chkNewWLs.Checked)
        {
          HObODataBase db = new HObODataBase();
          return db.GetPrimString(currentdb, cboPrim);
        }
        else
        {
          return "";
        }
      }
    }
    public string NewSecondaryFlag {
      get {
        if (chkNewWLs.Checked)
        {
          HObODataBase db = new HObODataBase();
          return db.GetSecondString(currentdb, lstSecondary);
        }
        else
        {
          return "";
        }
      }
    }
    public CheckedListBox.CheckedItemCollection WellList
    {
      get { return chklstWells.CheckedItems; }
    }
    public bool UseCurrentWellFlag { get { return rdoWellFlagSelect.Checked; } }
    public bool UseCurrentWLFlag { get { return rdoWLFlagSelect.Checked; } }
    /// <summary>
    /// Meaningful only when UseCurrentWellFlag is true, because the combo box is filled only while
    /// that radio button is selected.
    /// </summary>
    public string CurrentWellFlag
    {
      get
      {
        HObODataBase db = new HObODataBase();
        return db.GetWellString(currentdb, cboCurrentWellFlag);
      }
    }
    public string CurrentPrimaryFlag
    {
      get
      {
        HObODataBase db = new HObODataBase();
        return db.GetPrimString(currentdb, cboCurrentWLFlag);
      }
    }


    private void chkNewWellFlag_CheckedChanged(object sender, EventArgs e)
    {
      grpNewWellFlags.Enabled = chkNewWellFlag.Checked;

      // The list is reloaded from the database each time the box is checked and emptied when it is
      // unchecked.
      if (chkNewWellFlag.Checked)
      {
        HObODataBase db = new HObODataBase();
        db.UpdateWellList(currentdb, cboNewWellFlag);
      }
      else
      {
        cboNewWellFlag.Items.Clear();
      }

    }

    private void chkNewWLs_CheckedChanged(object sender, EventArgs e)
    {
      grpNewWLFlags.Enabled = chkNewWLs.Checked;

      if (chkNewWLs.Checked)
      {
        HObODataBase db = new HObODataBase();
        db.UpdatePrimList(currentdb, cboPrim);
        db.UpdateSecondList(currentdb, lstSecondary);
      }
      else
      {
        cboPrim.Items.Clear();
        lstSecondary.Items.Clear();
      }

    }

    private void cmdUpdate_Click(object sender, EventArgs e)
    {
      // Hides the form instead of closing it, so the caller can still read the properties.
      this.Hide();
      canceled = false;


    }

    private void cmdCancel_Click(object sender, EventArgs e) {
      this.Hide();
      canceled = true;
    }

    private void rdoWellFlagSelect_CheckedChanged(object sender, EventArgs e) {
      if (rdoWellFlagSelect.Checked)
      {
        HObODataBase db = new HObODataBase();
        db.UpdateWellList(currentdb, cboCurrentWellFlag);
        cboCurrentWellFlag.Enabled = true;
      }
      else
      {
        cboCurrentWellFlag.Items.Clear();
        cboCurrentWellFlag.Enabled = false;
      }
    }

    private void rdoWLFlagSelect_CheckedChanged(object sender, EventArgs e) {
if (rdoWLFlagSelect.Checked)
      {
        HObODataBase db = new HObODataBase();
        db.UpdatePrimList(currentdb, cboCurrentWLFlag);
        cboCurrentWLFlag.Enabled = true;
      }
      else
      {
        cboCurrentWLFlag.Items.Clear();
        cboCurrentWLFlag.Enabled = false;
      }
    }

    /// <summary>
    /// Either radio button in the pair changing runs the Select handler, which reads only the
    /// Select button's state, so the combo box follows the pair whichever one fires.
    /// </summary>
    private void rdoWellFlagAll_CheckedChanged(object sender, EventArgs e) {
      rdoWellFlagSelect_CheckedChanged(sender, e);
    }

    private void rdoWLFlagAll_CheckedChanged(object sender, EventArgs e) {
      rdoWLFlagSelect_CheckedChanged(sender, e);
    }

    //this is for the primary flags
    private void cmdAddPrimFlag_Click(object sender, EventArgs e)
    {
      if (currentdb == "") { return; }
      // The editor is modal; once it closes, the list is reloaded so that any key added there
      // shows up.
      using (EditKeys editkeys = new EditKeys(currentdb, HObOLUTableType.Primary))
        editkeys.ShowDialog();
      HObODataBase db = new HObODataBase();
      db.UpdatePrimList(currentdb, cboPrim);
      
    }

    //this is for the secondary flags
    private void cmdAddSecFlag_Click(object sender, EventArgs e)
    {
      if (currentdb == "") { return; }
      using (EditKeys editkeys = new EditKeys(currentdb, HObOLUTableType.Secondary))
        editkeys.ShowDialog();
      HObODataBase db = new HObODataBase();
      db.UpdateSecondList(currentdb, lstSecondary);
    }

    private void cmdAddWellFlag_Click(object sender, EventArgs e) {
      if (currentdb == "") { return; }
      using (EditKeys editkeys = new EditKeys(currentdb, HObOLUTableType.Wells))
        editkeys.ShowDialog();

      HObODataBase db = new HObODataBase();
      db.UpdateWellList(currentdb, cboNewWellFlag);
    }

  }
}
