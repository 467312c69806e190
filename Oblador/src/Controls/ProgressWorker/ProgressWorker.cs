using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Oblador.Controls.ProgressWorker
{
    /// <summary>
    /// Runs one piece of work off the UI thread while a small modal window shows that it is busy.
    /// </summary>
    public class ProgressWorker : Form
    {
        private readonly Action work;
        private Exception error;

        private ProgressWorker(Action work)
        {
            this.work = work;

            Text = "Подождите...";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 50);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 14), Size = new Size(236, 22) });
        }

        /// <summary>
        /// Returns when the work has ended: the exception it threw, or null.
        /// </summary>
        public static Exception Run(IWin32Window owner, Action work)
        {
            using (ProgressWorker worker = new ProgressWorker(work))
            {
                worker.ShowDialog(owner);
                return worker.error;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Thread thread = new Thread(() =>
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                // Ending the modal loop by DialogResult, not Close: Mono ignores Close while another
                // modal form is the active one.
                BeginInvoke(new MethodInvoker(() => DialogResult = DialogResult.OK));
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
