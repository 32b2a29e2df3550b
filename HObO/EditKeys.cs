using System;
using System.Drawing;
using System.Windows.Forms;
using TenTec.Windows.iGridLib;

namespace HObO
{
    /// <summary>
    /// Editor of one lookup table (well status, primary or secondary flags). OK saves the grid,
    /// Cancel saves nothing.
    /// </summary>
    public partial class EditKeys : Form
    {
        string currentdb;
        HObOLUTableType lutype;

        public EditKeys(string database, HObOLUTableType type)
        {
            InitializeComponent();
            currentdb = database;
            lutype = type;
            this.Text = "Edit " + type.ToString() + " keys";
            HObODataBase db = new HObODataBase();
            db.Populate_LUTGrid(currentdb, lutype, grdLUT);
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            // Empty text rather than null, as Update_LUT_from_Grid reads every cell's value.
            iGRow row = grdLUT.Rows.Add();
            row.Cells[0].Value = "";
            row.Cells[1].Value = "";
            if (grdLUT.Cols.Count > 2)
            {
                row.Cells[2].BackColor = Color.White;
            }
        }

        private void grdLUT_CellDoubleClick(object sender, iGCellDoubleClickEventArgs e)
        {
            // Only the colour column of the well status and primary tables opens the dialog.
            if (e.ColIndex != 2 || e.RowIndex < 0)
            {
                return;
            }
            ColorDialog dlg = new ColorDialog();
            dlg.Color = grdLUT.Cells[e.RowIndex, 2].BackColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                grdLUT.Cells[e.RowIndex, 2].BackColor = dlg.Color;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            HObODataBase db = new HObODataBase();
            // A grid that can't be saved keeps the dialog open, and the table as it was.
            if (!db.Update_LUT_from_Grid(currentdb, lutype, grdLUT))
            {
                MessageBox.Show("The keys were not saved: each needs a code of up to three characters and a description of up to 80.", "Keys not saved");
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
