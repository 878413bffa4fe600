using System.Linq;
using System.Windows.Forms;

namespace Utils
{
    /// <summary>
    /// The modal editors of a grid cell: a text box, a drop-down list of titles, or a toggle
    /// button per value. Ok keeps what was chosen, Cancel changes nothing.
    /// </summary>
    public class ValueEditorDialog : Form
    {
        private FlowLayoutPanel editors;
        private FlowLayoutPanel buttons;
        private Button btnOk;
        private Button btnCancel;

        ValueEditorDialog(string caption)
        {
            InitializeComponent();
            this.Text = caption;
        }

        bool Run(params Control[] controls)
        {
            editors.Controls.AddRange(controls);
            return ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// A text box, or a masked one where a mask is given, holding the text
        /// </summary>
        public static bool EditText(string caption, string mask, ref string text)
        {
            using (var dlg = new ValueEditorDialog(caption))
            {
                TextBoxBase box = string.IsNullOrEmpty(mask) ? (TextBoxBase)new TextBox() : new MaskedTextBox(mask);
                box.Name = "tbValue";
                box.Text = text;
                box.Width = 280;
                if (!dlg.Run(box)) return false;
                text = box.Text;
                return true;
            }
        }

        /// <summary>
        /// A drop-down list of the titles with the one at index selected
        /// </summary>
        public static bool Choose(string caption, string[] titles, ref int index)
        {
            using (var dlg = new ValueEditorDialog(caption))
            {
                var list = new ComboBox() { Name = "cbValue", DropDownStyle = ComboBoxStyle.DropDownList, Width = 280 };
                list.Items.AddRange(titles);
                list.SelectedIndex = index;
                if (!dlg.Run(list) || list.SelectedIndex < 0) return false;
                index = list.SelectedIndex;
                return true;
            }
        }

        /// <summary>
        /// A toggle button per title, pressed as pressed says; Ok writes their states back
        /// </summary>
        public static bool MultiSelect(string caption, string[] titles, bool[] pressed)
        {
            using (var dlg = new ValueEditorDialog(caption))
            {
                var toggles = titles.Select((title, i) => new CheckBox() { Appearance = Appearance.Button, AutoSize = true, Text = title, Checked = pressed[i] }).ToArray();
                if (!dlg.Run(toggles)) return false;
                for (int i = 0; i < toggles.Length; i++) pressed[i] = toggles[i].Checked;
                return true;
            }
        }

        private void InitializeComponent()
        {
            this.editors = new FlowLayoutPanel();
            this.buttons = new FlowLayoutPanel();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // editors
            // 
            this.editors.AutoScroll = true;
            this.editors.Dock = DockStyle.Fill;
            this.editors.Name = "editors";
            // 
            // buttons
            // 
            this.buttons.Controls.Add(this.btnCancel);
            this.buttons.Controls.Add(this.btnOk);
            this.buttons.Dock = DockStyle.Bottom;
            this.buttons.FlowDirection = FlowDirection.RightToLeft;
            this.buttons.Height = 32;
            this.buttons.Name = "buttons";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.Text = "Ok";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            // 
            // ValueEditorDialog
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 110);
            this.Controls.Add(this.editors);
            this.Controls.Add(this.buttons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValueEditorDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
