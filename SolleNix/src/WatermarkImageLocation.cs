/*
 * Placements for a watermark image: a corner, centered or tiled.
 */
using System.Windows.Forms;

namespace SolleNix
{
    public enum WatermarkImageLocation
    {
        BottomRight,
        BottomLeft,
        TopLeft,
        TopRight,
        Center,
        Tiled
    }
}
