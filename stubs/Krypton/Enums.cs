// Stand-in for the Krypton toolkit's enumerations: the values the program's designer code uses.
using System;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Only the members the program uses are listed; Krypton's own enum has many more.
    /// </summary>
    public enum PaletteMode
    {
        Standard = 5,
        Flat = 8,
        Custom = 9
    }

    public enum PaletteModeManager
    {
        Custom = 9
    }

    public enum RendererMode
    {
        Plain = 3
    }

    public enum PaletteColorStyle
    {
        Solid = 2
    }

    [Flags]
    public enum PaletteDrawBorders
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8,
        All = 15
    }

    public enum InheritBool
    {
        Inherit = 0,
        True = 1,
        False = 2
    }

    public enum PaletteImageEffect
    {
        Normal = 2
    }

    public enum PaletteRelativeAlign
    {
        Near = 0,
        Center = 1,
        Far = 2
    }

    public enum PaletteBackStyle
    {
        Grid = 2
    }
}
