using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HObO.Tests
{
    /// <summary>
    /// Closes the modal boxes (error messages) that code under test opens on this thread, and
    /// counts them, so a test neither hangs nor misses an error it did not expect.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 20 };
        public readonly List<string> Closed = new List<string>();

        public Dialogs()
        {
            timer.Tick += (s, e) =>
            {
                List<Form> open = new List<Form>();
                foreach (Form f in Application.OpenForms)
                {
                    open.Add(f);
                }
                foreach (Form f in open)
                {
                    if (f.Modal)
                    {
                        Closed.Add(f.Text);
                        f.Close();
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
