using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;

namespace ProcessMap3.Controls
{
    /// <summary>
    /// The size box of the format tab: width (integerInput1), height (integerInput2) and whether
    /// the shape keeps its aspect ratio (checkBoxX1). The view handles their events.
    /// </summary>
    public class NumericUserControl : UserControl
    {
        #region Controls
        public CheckBoxX checkBoxX1;
        public IntegerInput integerInput1;
        public IntegerInput integerInput2;
        #endregion

        public NumericUserControl()
        {
            this.integerInput1 = new IntegerInput { Location = new Point(60, 2), Width = 70, MinValue = 1, MaxValue = 10000 };
            this.integerInput2 = new IntegerInput { Location = new Point(60, 26), Width = 70, MinValue = 1, MaxValue = 10000 };
            this.checkBoxX1 = new CheckBoxX { Location = new Point(2, 50), Width = 140, Text = "Keep aspect ratio" };
            this.Controls.Add(new Label { Text = "Width", Location = new Point(2, 5), Width = 55 });
            this.Controls.Add(new Label { Text = "Height", Location = new Point(2, 29), Width = 55 });
            this.Controls.Add(this.integerInput1);
            this.Controls.Add(this.integerInput2);
            this.Controls.Add(this.checkBoxX1);
            this.Size = new Size(145, 74);
        }
    }
}
