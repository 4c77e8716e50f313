/*
 * Orders diagram items by the left or top edge of their bounding rectangles, so a list of items
 * can be sorted along either axis.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MindFusion.Diagramming;

namespace ProcessMap3
{
    public class HorizontalComparer : IComparer<DiagramItem>
    {
        public int Compare(DiagramItem di1, DiagramItem di2)
        {
            RectangleF diBounds1 = di1.GetBounds();
            RectangleF diBounds2 = di2.GetBounds();
            // Only the left edge counts, so items sharing an X compare equal whatever their width
            // or height.
            return diBounds1.X.CompareTo(diBounds2.X);
        }
    }

    public class VerticalComparer : IComparer<DiagramItem>
    {
        public int Compare(DiagramItem di1, DiagramItem di2)
        {
            RectangleF diBounds1 = di1.GetBounds();
            RectangleF diBounds2 = di2.GetBounds();
            // Likewise, equal top edges return 0.
            return diBounds1.Y.CompareTo(diBounds2.Y);
        }
    }
}
