using System.Windows.Forms;

namespace JPEGmicro
{
    /// <summary>
    /// The settings shown in the slide menu: one plain control a value, bound to Config.Instance as
    /// it is when the panel is made, and labelled with the property's own name (the program's texts
    /// are hidden). Changes apply from the next run or load and are saved when the window closes.
    /// </summary>
    public class MenuPanel : FlowLayoutPanel
    {
        public MenuPanel()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;

            Add(new NumericUpDown { Minimum = 1, Maximum = 100 }, "Value", "Quality");
            foreach (string name in new[] { "EnableLossyModeForJPEG", "Progress", "RemoveExif", "RemoveColorProfile" })
            {
                Add(new CheckBox(), "Checked", name);
            }
            // A combo box's selection raises no change event a binding can follow, so this one is
            // kept in step by hand.
            ComboBox saveTo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            saveTo.Items.AddRange(new object[] { Config.SaveToType.Desktop, Config.SaveToType.Choose, Config.SaveToType.SameLocation });
            saveTo.SelectedItem = Config.Instance.SaveTo;
            saveTo.SelectedIndexChanged += (sender, e) => Config.Instance.SaveTo = (Config.SaveToType)saveTo.SelectedItem;
            Add(saveTo, null, "SaveTo");
            Add(new CheckBox(), "Checked", "OverwriteFiles");
            Add(new CheckBox(), "Checked", "UsePrefix");
            Add(new TextBox(), "Text", "PrefixText");
            Add(new CheckBox(), "Checked", "UseSufix");
            Add(new TextBox(), "Text", "SufixText");
            Add(new CheckBox(), "Checked", "ShowThumbNail");
            Add(new CheckBox(), "Checked", "TransparencyEffect");
        }

        void Add(Control control, string property, string name)
        {
            if (control is CheckBox)
            {
                control.Text = name;
                ((CheckBox)control).AutoSize = true;
            }
            else
            {
                Controls.Add(new Label { Text = name, AutoSize = true });
            }
            control.Name = name;
            if (property != null)
            {
                control.DataBindings.Add(property, Config.Instance, name, false, DataSourceUpdateMode.OnPropertyChanged);
            }
            Controls.Add(control);
        }
    }
}
