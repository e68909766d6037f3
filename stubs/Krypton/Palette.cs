// Stand-in for the Krypton toolkit's palette: holds the style values the program sets.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>Background colours.</summary>
    public class PaletteBack
    {
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public PaletteColorStyle ColorStyle { get; set; }
    }

    /// <summary>Border colours and shape.</summary>
    public class PaletteBorder : PaletteBack
    {
        public PaletteDrawBorders DrawBorders { get; set; }
        public int Width { get; set; }
        public int Rounding { get; set; }
        public InheritBool Draw { get; set; }
    }

    /// <summary>Text look; a change of Font or Color1 raises Changed.</summary>
    public class PaletteText
    {
        private Font font;
        private Color color1;
        internal Action Changed;

        public Font Font
        {
            get { return font; }
            set { font = value; Changed?.Invoke(); }
        }

        public Color Color1
        {
            get { return color1; }
            set { color1 = value; Changed?.Invoke(); }
        }

        public Color Color2 { get; set; }
        public PaletteRelativeAlign TextH { get; set; }
    }

    public class PaletteImage
    {
        public PaletteImageEffect Effect { get; set; }
        public PaletteRelativeAlign ImageH { get; set; }
    }

    /// <summary>Content (texts, image, padding) of a state.</summary>
    public class PaletteContent
    {
        public PaletteText ShortText { get; } = new PaletteText();
        public PaletteText LongText { get; } = new PaletteText();
        public PaletteImage Image { get; } = new PaletteImage();
        public Padding Padding { get; set; }
        public Font Font { get; set; }
        public Color Color1 { get; set; }
    }

    /// <summary>One state: back, border and content.</summary>
    public class PaletteState
    {
        public PaletteBack Back { get; } = new PaletteBack();
        public PaletteBorder Border { get; } = new PaletteBorder();
        public PaletteContent Content { get; } = new PaletteContent();
    }

    /// <summary>A style: one PaletteState per state.</summary>
    public class PaletteStyle
    {
        public PaletteState StateCommon { get; } = new PaletteState();
        public PaletteState StateNormal { get; } = new PaletteState();
        public PaletteState StatePressed { get; } = new PaletteState();
        public PaletteState StateTracking { get; } = new PaletteState();
        public PaletteState StateDisabled { get; } = new PaletteState();
        public PaletteState StateCheckedPressed { get; } = new PaletteState();
        public PaletteState StateActive { get; } = new PaletteState();
        public PaletteState StateInactive { get; } = new PaletteState();
        public PaletteState StateSelected { get; } = new PaletteState();
        public PaletteState OverrideDefault { get; } = new PaletteState();
    }

    public class PaletteButtons
    {
        public PaletteStyle ButtonButtonSpec { get; } = new PaletteStyle();
        public PaletteStyle ButtonCommon { get; } = new PaletteStyle();
        public PaletteStyle ButtonForm { get; } = new PaletteStyle();
        public PaletteStyle ButtonFormClose { get; } = new PaletteStyle();
        public PaletteStyle ButtonInputControl { get; } = new PaletteStyle();
    }

    public class PaletteForms
    {
        public PaletteStyle FormCommon { get; } = new PaletteStyle();
        public PaletteStyle FormMain { get; } = new PaletteStyle();
    }

    public class PaletteHeaders
    {
        public PaletteStyle HeaderCommon { get; } = new PaletteStyle();
    }

    public class PaletteInputs
    {
        public PaletteStyle InputControlCommon { get; } = new PaletteStyle();
        public PaletteStyle InputControlStandalone { get; } = new PaletteStyle();
    }

    public class PaletteTabs
    {
        public PaletteStyle TabCommon { get; } = new PaletteStyle();
    }

    /// <summary>Panel style: StateCommon.Color1 is the panel colour.</summary>
    public class PanelStyle
    {
        public PaletteBack StateCommon { get; } = new PaletteBack();
    }

    public class PalettePanels
    {
        public PanelStyle PanelClient { get; } = new PanelStyle();
    }

    public class PaletteMenuState
    {
        public PaletteState ItemHighlight { get; } = new PaletteState();
    }

    public class PaletteMenu
    {
        public PaletteMenuState StateHighlight { get; } = new PaletteMenuState();
    }

    public class PaletteGrip
    {
        public Color GripDark { get; set; }
        public Color GripLight { get; set; }
    }

    public class PaletteMenuColors
    {
        public Color MenuBorder { get; set; }
    }

    public class PaletteMenuStrip
    {
        public Font MenuStripFont { get; set; }
        public Color MenuStripGradientBegin { get; set; }
        public Color MenuStripGradientEnd { get; set; }
        public Color MenuStripText { get; set; }
    }

    public class PaletteStatusStrip
    {
        public Font StatusStripFont { get; set; }
        public Color StatusStripGradientBegin { get; set; }
        public Color StatusStripGradientEnd { get; set; }
        public Color StatusStripText { get; set; }
    }

    public class PaletteToolMenuStatus
    {
        public PaletteGrip Grip { get; } = new PaletteGrip();
        public PaletteMenuColors Menu { get; } = new PaletteMenuColors();
        public PaletteMenuStrip MenuStrip { get; } = new PaletteMenuStrip();
        public PaletteStatusStrip StatusStrip { get; } = new PaletteStatusStrip();
    }

    /// <summary>A palette: holds the style values it is given.</summary>
    public class KryptonPalette : Component
    {
        public KryptonPalette(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// BasePaletteMode is only stored here and no value falls back to it, unlike Krypton, where
        /// settings left unset are inherited from the base palette. In this stub an unset colour
        /// stays Color.Empty and an unset font stays null.
        /// </summary>
        public PaletteMode BasePaletteMode { get; set; }
        public RendererMode BaseRenderMode { get; set; }
        public PaletteButtons ButtonStyles { get; } = new PaletteButtons();
        public PaletteStyle Common { get; } = new PaletteStyle();
        public PaletteMenu ContextMenu { get; } = new PaletteMenu();
        public PaletteForms FormStyles { get; } = new PaletteForms();
        public PaletteHeaders HeaderStyles { get; } = new PaletteHeaders();
        public PaletteInputs InputControlStyles { get; } = new PaletteInputs();
        public PalettePanels PanelStyles { get; } = new PalettePanels();
        public PaletteTabs TabStyles { get; } = new PaletteTabs();
        public PaletteToolMenuStatus ToolMenuStatus { get; } = new PaletteToolMenuStatus();
    }

    /// <summary>Holds the palette that all controls share.</summary>
    public class KryptonManager : Component
    {
        internal static KryptonPalette Global;

        public KryptonManager(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// The setter only writes the static field and raises nothing, unlike Krypton, whose
        /// manager raises GlobalPaletteChanged so that controls redraw. Here a control sees the new
        /// palette only when it next reads Global.
        /// </summary>
        public KryptonPalette GlobalPalette
        {
            get { return Global; }
            set { Global = value; }
        }

        /// <summary>
        /// GlobalPaletteMode is only held in this stub, unlike Krypton, where the mode chooses
        /// which palette the manager applies to all controls.
        /// </summary>
        public PaletteModeManager GlobalPaletteMode { get; set; }
    }
}
