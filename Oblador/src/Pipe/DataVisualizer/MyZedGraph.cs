/*
 * Extends a ZedGraph chart control so that, after the chart paints, an optional image is drawn
 * centered on the chart area at reduced opacity, and then AfterPaint handlers run. Because the
 * base painting comes first, both the image and anything the handlers draw appear above the graph.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using ZedGraph;

namespace Oblador.Pipe.DataVisualizer
{
    public class myZedGraph : ZedGraphControl
    {
        public Image TransparentImage { get; set; }
        event PaintEventHandler AfterPaintEvent;
        public event PaintEventHandler AfterPaint
        {
            add
            {
                AfterPaintEvent += value;
            }

            remove
            {
                AfterPaintEvent -= value;
            }

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (TransparentImage != null)
            {
                DrawImage(e.Graphics);
            }

            if (AfterPaintEvent != null)
            {
                AfterPaintEvent(this, e);
            }
        }

        private void DrawImage(Graphics graphics)
        {
            RectangleF rect = GraphPane.Chart.Rect;
            // Centers the image: chart left 100, width 400 and image width 50 give x = 100 + 200 -
            // 25 = 275.
            float x = rect.Left + (rect.Width / 2) - (TransparentImage.Width / 2);
            float y = rect.Top + (rect.Height / 2) - (TransparentImage.Height / 2);
            // Identity matrix except alpha scaled by 0.3, so colors stay the same and opacity
            // drops to 30%.
            float[][] floatColorMatrix = {
                new float[] {1, 0, 0, 0, 0},
                new float[] {0, 1, 0, 0, 0},
                new float[] {0, 0, 1, 0, 0},
                new float[] {0, 0, 0, 0.3f, 0},
                new float[] {0, 0, 0, 0, 1}
              };
            ColorMatrix colorMatrix = new ColorMatrix(floatColorMatrix);
            var att = new ImageAttributes();
            att.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            // Drawn at its own pixel size, unscaled.
            graphics.DrawImage(TransparentImage, new Rectangle((int)x, (int)y, TransparentImage.Width, TransparentImage.Height), 0, 0, TransparentImage.Width, TransparentImage.Height, GraphicsUnit.Pixel, att);
            att.Dispose();
        }
    }
}
