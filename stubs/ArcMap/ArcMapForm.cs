// Stands in for the host, ArcMap: lists the map's layers, selects wells by attributes and tells HObO.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using HObO;

namespace ArcMap
{
	public class ArcMapForm : Form
	{
		private IMap map;
		private frmHObO hobo;
		private ListBox lstLayers = new ListBox();
		private TextBox txtWhere = new TextBox();
		private Button btnSelect = new Button();
		private Label lblCount = new Label();
		private Timer timer = new Timer();

		public ArcMapForm(IMap map, string mxdfile)
		{
			this.map = map;
			Text = "ArcMap - " + Path.GetFileName(mxdfile);
			StartPosition = FormStartPosition.Manual;
			Location = new Point(0, 0);
			ClientSize = new Size(260, 330);
			Label lblLayers = new Label { Text = "Layers:", Location = new Point(8, 8), AutoSize = true };
			lstLayers.SetBounds(8, 26, 244, 160);
			Label lblWhere = new Label { Text = "Select wells where (empty for all):", Location = new Point(8, 194), AutoSize = true };
			txtWhere.SetBounds(8, 212, 244, 20);
			btnSelect.SetBounds(8, 238, 75, 23);
			btnSelect.Text = "Select";
			btnSelect.Click += btnSelect_Click;
			lblCount.SetBounds(8, 268, 244, 40);
			Controls.AddRange(new Control[] { lblLayers, lstLayers, lblWhere, txtWhere, btnSelect, lblCount });
			AcceptButton = btnSelect;
			// The map changes when HObO opens a database; the list follows it.
			timer.Interval = 500;
			timer.Tick += (s, e) => RefreshLayers();
			timer.Start();
			hobo = new frmHObO(map, mxdfile);
			hobo.StartPosition = FormStartPosition.Manual;
			hobo.Location = new Point(Right + 8, Top);
			Load += (s, e) => hobo.Show(this);
		}

		private void RefreshLayers()
		{
			bool same = lstLayers.Items.Count == map.LayerCount;
			for (int i = 0; same && i < map.LayerCount; i++) { same = (string)lstLayers.Items[i] == map.get_Layer(i).Name; }
			if (same) { return; }
			lstLayers.Items.Clear();
			for (int i = 0; i < map.LayerCount; i++) { lstLayers.Items.Add(map.get_Layer(i).Name); }
		}

		private void btnSelect_Click(object sender, EventArgs e)
		{
			IFeatureLayer wells = null;
			for (int i = 0; i < map.LayerCount; i++)
			{
				if (map.get_Layer(i).Name == "HObOWells" && map.get_Layer(i) is IFeatureLayer) { wells = (IFeatureLayer)map.get_Layer(i); }
			}
			if (wells == null)
			{
				lblCount.Text = "No HObOWells layer: open a database in HObO.";
				return;
			}
			IFeatureSelection selection = (IFeatureSelection)wells;
			selection.SelectFeatures(new QueryFilter { WhereClause = txtWhere.Text }, esriSelectionResultEnum.esriSelectionResultNew, false);
			lblCount.Text = selection.SelectionSet.Count + " wells selected.";
			if (!hobo.IsDisposed) { hobo.SelectionChanged(); }
		}
	}
}
