namespace App.Collections
{
    /// <summary>
    /// The program's numbers, read by index. Where the code's structure fixes a number (array sizes
    /// and indices, enum members, flags, factors) it is the one the uses need; colours, positions and
    /// sizes that nothing fixes are plain working values. Unused slots are 0.
    /// </summary>
    internal static class ResourceArrays
    {
        static readonly int[] ints =
        {
            230,    // 0: accent colour, red
            1,      // 1: true, index 1, one table
            0,      // 2: false, index 0, zero
            2,      // 3: index 2, HTCAPTION, halves when centring, InheritBool.False
            0,
            5,      // 5: index 5, five status items, DockStyle.Fill
            3,      // 6: index 3, GraphicsUnit.Point, ToolStripRenderMode.ManagerRenderMode
            4,      // 7: index 4, 96 dpi + 4 = 100, PictureBoxSizeMode.Zoom
            8,      // 8: index 8, Border3DStyle.SunkenInner
            35,     // 9: colour
            900,    // 10: default window width
            600,    // 11: default window height
            6,      // 12: index 6
            15,     // 13: PaletteDrawBorders.All, fade-out frames, colour
            120,    // 14: accent colour, green
            64,     // 15: accent colour, blue
            48,     // 16: pie size
            72,     // 17: colour
            8,      // 18: pie left, margin
            0,
            7,      // 20: index 7
            90, 200, 120,   // 21-23: secondary colour
            75,     // 24: JPEG quality
            40, 70, 55, 160, 255,   // 25-29: colours
            20,     // 30: start button left, colour
            12,     // 31: start button top, easing amount
            32,     // 32: colour
            100,    // 33: pie maximum
            0, 0,
            16,     // 36: DataRowAction.Add and DataGridViewAutoSizeColumnMode.Fill
            1,      // 37: DragDropEffects.Copy
            0x100000,   // 38: MouseButtons.Left
            0xA1,   // 39: WM_NCLBUTTONDOWN
            0, 0, 0, 0,
            36,     // 44: colour
            9,      // 45: nine columns
            2, 4,   // 46-47: margins
            60, 70, 30, 120, 215,   // 48-52: colours
            9,      // 53: PaletteMode.Custom
            0,      // 54: PaletteDrawBorders.None
            24,     // 55: menu item height
            48,     // 56: colour
            0, 0,
            100,    // 59: colour
            0,
            45, 50, 60, 70, 80,     // 61-65: colours
            0,
            36, 48, 80, 40, 100, 220,   // 67-72: colours
            9,      // 73: PaletteModeManager.Custom
            60, 60, 80, 100,        // 74-77: colours
            260,    // 78: menu width
            150, 38, 50,            // 79-81: colours
            36,     // 82: row height
            2,      // 83: PaletteBackStyle
            40,     // 84: colour
            64,     // 85: DataGridViewContentAlignment.MiddleRight
        };

        static readonly double[] doubles =
        {
            100,        // 0: percent, and 96 dpi + 4 over it is 1
            1,          // 1: full opacity, font factor
            1024,       // 2: bytes above which a saving is shown in KB
            1048576,    // 3: bytes above which it is shown in MB
            1024,       // 4: bytes per unit step
            0.3,        // 5: lightening amount
            0.9,        // 6: opacity with the transparency effect
        };

        static readonly float[] floats =
        {
            1, 100,     // 0-1: whole and percent
            9, 0, 9, 0, 9, 11, 14, 9, 8,    // 2-10: font sizes
        };

        public static int GetInt(int index)
        {
            return ints[index];
        }

        public static double GetDouble(int index)
        {
            return doubles[index];
        }

        public static float GetFloat(int index)
        {
            return floats[index];
        }
    }
}
