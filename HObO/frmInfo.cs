using System;
using System.Windows.Forms;

namespace HObO
{
    /// <summary>
    /// Progress window: shows the latest step of a long job that runs on the same thread.
    /// </summary>
    public partial class frmInfo : Form
    {
        public frmInfo()
        {
            InitializeComponent();
        }

        public void infotext(string text)
        {
            lblInfo.Text = text;
            // The work holds the thread, so the label is repainted here rather than by the
            // message loop.
            lblInfo.Refresh();
        }
    }
}
