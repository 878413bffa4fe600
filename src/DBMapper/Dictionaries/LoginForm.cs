/*
 * Login dialog. On load it calls the loadUsers delegate and reads each returned object's id and
 * name properties by reflection. Each user becomes a KeyItem in the list, and the first one is
 * selected. Ok passes the selected id and the typed password to loginUser. The form closes with OK
 * only when that delegate returns true; otherwise it shows a message and clears the password.
 */
using System;
using System.Windows.Forms;
using Utils.Service;

namespace DBMapper.Dictionaries
{
    /// <summary>
    /// Chooses a user of the list and checks the password typed for that user
    /// </summary>
    public class LoginForm : Form
    {
        private Login.LoadUsersMethod loadUsers_;
        private Login.LoginUserMethod loginUser_;
        private string userIdField_;
        private string userNameField_;

        private ComboBox cbUser;
        private TextBox tbPassword;
        private Button btnOk;
        private Button btnCancel;

        public LoginForm(Login.LoadUsersMethod loadUsers, Login.LoginUserMethod loginUser, string userIdField, string userNameField)
        {
            loadUsers_ = loadUsers;
            loginUser_ = loginUser;
            userIdField_ = userIdField;
            userNameField_ = userNameField;
            InitializeComponent();
        }

        /// <summary>
        /// Users as KeyItem(id, name), read from their properties of the given names
        /// </summary>
        private void LoginForm_Load(object sender, EventArgs e)
        {
            foreach (object user in loadUsers_())
            {
                var type = user.GetType();
                // The id must convert to int. A field name the user type lacks makes GetProperty
                // return null, and the call then throws.
                int id = Convert.ToInt32(type.GetProperty(userIdField_).GetValue(user));
                string name = Convert.ToString(type.GetProperty(userNameField_).GetValue(user));
                cbUser.Items.Add(new KeyItem(id, name));
            }
            // With no users nothing is selected, so Ok finds a null user and reports a wrong
            // password.
            if (cbUser.Items.Count > 0)
                cbUser.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var user = cbUser.SelectedItem as KeyItem;
            if (user != null && loginUser_(user.Id, tbPassword.Text))
            {
                // Setting DialogResult closes the modal form.
                this.DialogResult = DialogResult.OK;
                return;
            }
            MessageBox.Show("Wrong password");
            tbPassword.Clear();
        }

        private void InitializeComponent()
        {
            this.cbUser = new ComboBox();
            this.tbPassword = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // cbUser
            // 
            this.cbUser.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbUser.DisplayMember = "Name";
            this.cbUser.Location = new System.Drawing.Point(12, 12);
            this.cbUser.Name = "cbUser";
            this.cbUser.Size = new System.Drawing.Size(260, 21);
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(12, 45);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(260, 20);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(116, 80);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(197, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 115);
            this.Controls.Add(this.cbUser);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.Load += new EventHandler(this.LoginForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
