/*
 * Small tool window showing a scaled picture of the whole map with a red frame around the part the
 * editor's view shows. A timer rebuilds the picture from the diagram every half second, and
 * painting fits it into the window keeping its proportions. A click is converted back to diagram
 * units and the view is scrolled so that point becomes the centre. Every drawing and click method
 * depends on _image, which the constructor creates before the timer starts and OnFormClosed
 * disposes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming.WinForms;

namespace ProcessMap3.Dialogs
{
    /// <summary>
    /// A small window showing the whole map with the part the editor shows framed in red.
    /// Clicking in it scrolls the editor to that point.
    /// </summary>
    public class OverviewDialog : Form
    {
        private readonly DiagramView _view;
        private readonly ProcessMapEditorController _controller;
        private readonly Timer _refreshTimer = new Timer { Interval = 500 };
        /// <summary>
        /// Latest picture of the diagram; replaced on each timer tick.
        /// </summary>
        private Image _image;

        public OverviewDialog(DiagramView view, ProcessMapEditorController controller)
        {
            _view = view;
            _controller = controller;
            Text = "Overview";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(240, 200);
            DoubleBuffered = true;
            _refreshTimer.Tick += (s, e) => RefreshImage();
            // Built once here so the first paint has a picture before the first tick.
            RefreshImage();
            _refreshTimer.Start();
        }

        /// <summary>
        /// The diagram is drawn again every half second, so the overview follows the edits.
        /// </summary>
        private void RefreshImage()
        {
            if (_image != null)
            {
                // The old picture is released before the new one takes its place, so each tick
                // does not keep an extra image alive.
                _image.Dispose();
            }
            _image = _controller.Model.Diagram.CreateImage();
            Invalidate();
        }

        /// <summary>
        /// Scale and offset that fit the map's image into the window.
        /// </summary>
        private float ImageScale(out PointF offset)
        {
            // The smaller ratio keeps the proportions and fits both sides: a 240×200 window and a
            // 480×200 image give min(0.5, 1) = 0.5.
            float scale = Math.Min(ClientSize.Width / (float)_image.Width, ClientSize.Height / (float)_image.Height);
            // Centres the scaled picture; in that example it is drawn 240×100 at offset (0, 50).
            offset = new PointF((ClientSize.Width - _image.Width * scale) / 2, (ClientSize.Height - _image.Height * scale) / 2);
            return scale;
        }

        /// <summary>
        /// A point of the window in the diagram's units.
        /// </summary>
        private PointF ToDiagram(PointF point)
        {
            PointF offset;
            float scale = ImageScale(out offset);
            RectangleF bounds = _controller.Model.Diagram.Bounds;
            // Reverses the drawing: removing the offset and dividing by scale gives an image
            // pixel, dividing by the image size gives a fraction, and that fraction of the
            // diagram's bounds is added to their origin.
            return new PointF(bounds.X + (point.X - offset.X) / scale / _image.Width * bounds.Width,
                bounds.Y + (point.Y - offset.Y) / scale / _image.Height * bounds.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PointF offset;
            float scale = ImageScale(out offset);
            e.Graphics.DrawImage(_image, offset.X, offset.Y, _image.Width * scale, _image.Height * scale);
            RectangleF bounds = _controller.Model.Diagram.Bounds;
            // The editor's visible client area in diagram units.
            RectangleF visible = _view.ClientToDoc(_view.ClientRectangle);
            // Window pixels per diagram unit; the width alone is used since the scale is the same
            // on both axes.
            float unit = _image.Width * scale / bounds.Width;
            e.Graphics.DrawRectangle(Pens.Red, offset.X + (visible.X - bounds.X) * unit, offset.Y + (visible.Y - bounds.Y) * unit,
                visible.Width * unit, visible.Height * unit);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The scale and offset depend on the window size, so the whole picture must be
            // redrawn.
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            PointF center = ToDiagram(e.Location);
            RectangleF visible = _view.ClientToDoc(_view.ClientRectangle);
            // Scrolls so the visible area's top-left sits half a view before the clicked point,
            // putting that point in the middle.
            _view.ScrollX = center.X - visible.Width / 2;
            _view.ScrollY = center.Y - visible.Height / 2;
            Invalidate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stops the ticks before the picture they rebuild is released.
            _refreshTimer.Dispose();
            _image.Dispose();
            base.OnFormClosed(e);
        }
    }
}
