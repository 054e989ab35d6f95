using System;
using System.Drawing;
using System.Windows.Forms;

namespace pViewer
{
    /// <summary>
    /// A list of the named colours (the names Color.FromName understands).
    /// </summary>
    public class ColorPicker : ComboBox
    {
        public ColorPicker()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
            {
                if (!Color.FromKnownColor(known).IsSystemColor)
                    this.Items.Add(known.ToString());
            }
            Value = Color.Red;
        }

        public Color Value
        {
            get { return this.SelectedItem == null ? Color.Red : Color.FromName((string)this.SelectedItem); }
            set
            {
                int index = this.Items.IndexOf(value.Name);
                if (index >= 0)
                    this.SelectedIndex = index;
            }
        }
    }
}
