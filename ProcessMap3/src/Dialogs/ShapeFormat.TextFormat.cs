/*
 * Applies the dialog's arrow-head size and text-layout choices to the current selection through
 * _controller, and sets _formatAltered after each change. UpdateTextFormat builds its settings
 * from three combo boxes, and the shared Dispose override releases the designer components.
 */
using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MindFusion.Common;
using MindFusion.Diagramming;

namespace ProcessMap3.Dialogs
{
    public partial class ShapeFormat : Form
    {
        /// <summary>
        /// Reads both size inputs on every change and narrows them from double to float. It passes
        /// null for the first two arguments.
        /// </summary>
        private void ArrowHeadSizeChange(object sender, EventArgs e)
        {
            _controller.SetArrowHeadToSelected(null, null,
                (float)beginSizeDoubleInput.Value, (float)endSizeDoubleInput.Value);
            _formatAltered = true;
        }

        private void textBoxButtonItem_Click(object sender, EventArgs e)
        {
            ShowTextPanel();
        }


        /// <summary>
        /// Only builds a StringFormat if at least one alignment combo has a selection. The unset
        /// axis defaults to Center. For example, with no vertical choice and horizontal Far, the
        /// result is LineAlignment Center and Alignment Far. With neither selected, stringFormat
        /// stays null.
        /// </summary>
        private void UpdateTextFormat(object sender, EventArgs e)
        {
            StringFormat stringFormat = null;
            LinkTextStyle? linkStyle = null;

            // A SelectedIndex of -1 means nothing is picked, so that axis is skipped.
            if (VerticalTextBoxComboBox.SelectedIndex >= 0)
            {
                stringFormat = new StringFormat
                {
                    Alignment = StringAlignment.Center
                };
                // Matches the selection by reference against the designer's items. An item that
                // matches none keeps the Center default.
                if (VerticalTextBoxComboBox.SelectedItem == VerticalAlignmentNearComboItem)
                    stringFormat.LineAlignment = StringAlignment.Near;
                else if (VerticalTextBoxComboBox.SelectedItem == VerticalAlignmentCenterComboItem)
                    stringFormat.LineAlignment = StringAlignment.Center;
                else if (VerticalTextBoxComboBox.SelectedItem == VerticalAlignmentFarComboItem)
                    stringFormat.LineAlignment = StringAlignment.Far;
            }

            if (HorizontalTextBoxComboBox.SelectedIndex >= 0)
            {
                // Reuses the format from the vertical step so both choices end up in one object.
                if (stringFormat == null)
                    stringFormat = new StringFormat
                    {
                        LineAlignment = StringAlignment.Center
                    };
                if (HorizontalTextBoxComboBox.SelectedItem == HorizontalAlignmentNearComboItem)
                    stringFormat.Alignment = StringAlignment.Near;
                else if (HorizontalTextBoxComboBox.SelectedItem == HorizontalAlignmentCenterComboItem)
                    stringFormat.Alignment = StringAlignment.Center;
                else if (HorizontalTextBoxComboBox.SelectedItem == HorizontalAlignmentFarComboItem)
                    stringFormat.Alignment = StringAlignment.Far;
            }

            // linkStyle stays null when nothing is selected or the item matches no case.
            if (linkStyleComboBox.SelectedIndex >= 0)
            {
                if (linkStyleComboBox.SelectedItem == TextStyleCenterComboItem)
                    linkStyle = LinkTextStyle.Center;
                else if (linkStyleComboBox.SelectedItem == TextStyleFollowComboItem)
                    linkStyle = LinkTextStyle.Follow;
                else if (linkStyleComboBox.SelectedItem == TextStyleSegmentComboItem)
                    linkStyle = LinkTextStyle.Segment;
                else if (linkStyleComboBox.SelectedItem == TextStyleRotateComboItem)
                    linkStyle = LinkTextStyle.Rotate;
            }

            // Sends both values in one call, even when either is null.
            _controller.SetStringFormatToSelected(stringFormat, linkStyle);

            _formatAltered = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container can be null if the designer added none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
