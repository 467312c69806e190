using System.Drawing;
using System.Windows.Forms;

namespace Oblador.Settings
{
    /// <summary>
    /// A window's saved position, size and state.
    /// </summary>
    public class WindowSettings
    {
        public Point Location { get; set; }
        public Size Size { get; set; }
        public FormWindowState WindowState { get; set; }

        /// <summary>
        /// Puts back what Save kept; nothing before the first Save.
        /// </summary>
        public void Load(Form form)
        {
            if (Size.IsEmpty)
            {
                return;
            }
            form.StartPosition = FormStartPosition.Manual;
            form.Location = Location;
            form.Size = Size;
            form.WindowState = WindowState;
        }

        /// <summary>
        /// Keeps the normal bounds also when the window is maximized or minimized.
        /// </summary>
        public void Save(Form form)
        {
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            Location = bounds.Location;
            Size = bounds.Size;
            WindowState = form.WindowState;
        }
    }
}
