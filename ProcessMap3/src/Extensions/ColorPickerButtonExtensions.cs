/*
 * Sets a ColorPickerButton's image, first scaling any non-null image to the size of the button's
 * selected-color rectangle.
 */
#region Using Directives

using DevComponents.DotNetBar;
using System.Drawing;

#endregion

namespace ProcessMap3.Extensions
{
    public static class ColorPickerButtonExtensions
    {
        #region Public Methods

        public static void SetColorImage(this ColorPickerButton button, Image image)
        {
            if (image != null)
            {
                var selectedRectSize = button.SelectedColorImageRectangle.Size;

                // A 32x32 image with a 16x12 rectangle becomes a new 16x12 Bitmap, and the
                // original image is not disposed here.
                if (!image.Size.Equals(selectedRectSize))
                    image = new Bitmap(image, selectedRectSize);
            }

            button.Image = image;
        }

        #endregion
    }
}
