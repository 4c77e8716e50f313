/*
 * Pairs a Color with a float position as a mutable value holder; both properties read and write
 * their backing fields directly, with no range checks.
 */
#region Using Directives

using System.Drawing;

#endregion

namespace ProcessMap3.Dialogs
{
    internal class GradientColorObject
    {
        #region Fields

        private Color _color;
        private float _position;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves both fields at their defaults, so Position is 0 until it is assigned.
        /// </summary>
        public GradientColorObject()
        {
        }

        public GradientColorObject(Color color, float position)
        {
            Color = color;
            Position = position;
        }
        #endregion

        #region Properties

        public Color Color
        {
            get => _color;

            set => _color = value;
        }

        public float Position
        {
            get => _position;

            set => _position = value;
        }

        #endregion
    }
}
