// Stand-in for the Krypton toolkit's controls: plain WinForms controls that take their look
// from the style values the program sets.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>Form style values: the caption header and header overlay.</summary>
    public class FormState
    {
        public PaletteState Header { get; } = new PaletteState();
        public InheritBool OverlayHeaders { get; set; }
    }

    /// <summary>A form that holds its palette and caption style values.</summary>
    public class KryptonForm : Form
    {
        public KryptonPalette Palette { get; set; }
        public PaletteMode PaletteMode { get; set; }
        public FormState StateCommon { get; } = new FormState();
    }

    /// <summary>A panel whose back colour is StateCommon.Color1, else the global palette's panel colour.</summary>
    public class KryptonPanel : Panel, ISupportInitialize
    {
        public PaletteBack StateCommon { get; } = new PaletteBack();

        public override Color BackColor
        {
            get
            {
                Color color = StateCommon.Color1;
                if (color.IsEmpty && KryptonManager.Global != null)
                {
                    color = KryptonManager.Global.PanelStyles.PanelClient.StateCommon.Color1;
                }
                return color.IsEmpty ? base.BackColor : color;
            }
            set { base.BackColor = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>Label values: Text is the label's text; the rest are held.</summary>
    public class LabelValues
    {
        private readonly Control owner;

        internal LabelValues(Control owner)
        {
            this.owner = owner;
        }

        public string Text
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        public string ExtraText { get; set; }
        public Color ImageTransparentColor { get; set; }
    }

    /// <summary>A label drawn in StateCommon.ShortText's font and colour once they are set.</summary>
    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            AutoSize = true;
            Values = new LabelValues(this);
            StateCommon.ShortText.Changed = ApplyShortText;
        }

        public PaletteContent StateCommon { get; } = new PaletteContent();
        public LabelValues Values { get; }

        private void ApplyShortText()
        {
            PaletteText text = StateCommon.ShortText;
            if (text.Font != null)
            {
                Font = text.Font;
            }
            if (!text.Color1.IsEmpty)
            {
                ForeColor = text.Color1;
            }
        }
    }

    /// <summary>Grid style values.</summary>
    public class GridState
    {
        public PaletteBack Background { get; } = new PaletteBack();
        public PaletteBackStyle BackStyle { get; set; }
        public PaletteState DataCell { get; } = new PaletteState();
        public PaletteState HeaderColumn { get; } = new PaletteState();
    }

    /// <summary>A grid that applies its StateCommon colours and fonts when its handle is created.</summary>
    public class KryptonDataGridView : DataGridView
    {
        public PaletteMode PaletteMode { get; set; }
        public GridState StateCommon { get; } = new GridState();

        /// <summary>True removes the outer border.</summary>
        public bool HideOuterBorders
        {
            get { return BorderStyle == BorderStyle.None; }
            set { BorderStyle = value ? BorderStyle.None : BorderStyle.FixedSingle; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            GridState state = StateCommon;
            if (!state.Background.Color1.IsEmpty)
            {
                BackgroundColor = state.Background.Color1;
            }
            if (!state.DataCell.Border.Color1.IsEmpty)
            {
                GridColor = state.DataCell.Border.Color1;
            }
            if (state.DataCell.Content.Font != null)
            {
                DefaultCellStyle.Font = state.DataCell.Content.Font;
            }
            PaletteState header = state.HeaderColumn;
            DataGridViewCellStyle style = ColumnHeadersDefaultCellStyle;
            EnableHeadersVisualStyles = false;
            if (!header.Back.Color1.IsEmpty)
            {
                style.BackColor = header.Back.Color1;
            }
            if (!header.Content.Color1.IsEmpty)
            {
                style.ForeColor = header.Content.Color1;
            }
            if (header.Content.Font != null)
            {
                style.Font = header.Content.Font;
            }
        }
    }

    /// <summary>Context menu item; only constructed.</summary>
    public class KryptonContextMenuItem
    {
    }

    /// <summary>Context menu item list; only constructed.</summary>
    public class KryptonContextMenuItems
    {
    }
}
