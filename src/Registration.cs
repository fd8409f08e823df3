using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The registration dialog: OK asks the password check for the call sign and password.
    /// </summary>
    internal class frmSplash : Form
    {
        internal TextBox txtCall = new TextBox();
        internal TextBox txtPassword = new TextBox();
        internal Label lblMessage = new Label();
        internal Button btnOK = new Button();

        public frmSplash()
        {
            Window.Setup(this, "Register", 420, 190);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Button btnCancel = new Button();
            Controls.Add(new Label { Text = "Call sign:", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "Password:", Location = new Point(12, 50), AutoSize = true });
            txtCall.SetBounds(110, 12, 290, 24);
            txtCall.Text = Variables.RegistrationCall;
            txtPassword.SetBounds(110, 47, 290, 24);
            txtPassword.UseSystemPasswordChar = true;
            lblMessage.SetBounds(12, 80, 396, 60);
            btnOK.Text = "OK";
            btnOK.SetBounds(230, 150, 80, 28);
            btnOK.Click += btnOK_Click;
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(320, 150, 80, 28);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { txtCall, txtPassword, lblMessage, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Variables.RegistrationCall = txtCall.Text.Trim().ToUpper();
            Variables.RegistrationPassword = txtPassword.Text;
            Variables.userPasswordStatus = PasswordCheck.Status(Variables.RegistrationCall, Variables.RegistrationPassword);
            if (Variables.userPasswordStatus == "10.3")
            {
                DialogResult = DialogResult.OK;
                return;
            }
            FormFunctions.Beep();
            lblMessage.Text = "The password was not accepted for " + Variables.RegistrationCall + ".  This copy stays unregistered, with its 30 contact limit.";
        }
    }

    /// <summary>
    /// The program's name and version on a blank placeholder; it closes after three seconds or
    /// on a click.
    /// </summary>
    internal class frmFENVIDEXLogo : Form
    {
        private readonly Timer closeTimer = new Timer();

        public frmFENVIDEXLogo()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(480, 200);
            BackColor = Color.White;
            Label name = new Label { Text = "FENVIDEX's Hiram P. Maxim Contest Log\r\nVersion " + Constants.ProgramVersion, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Microsoft Sans Serif", 14F) };
            name.Click += (sender, e) => Close();
            Controls.Add(name);
            closeTimer.Interval = 3000;
            closeTimer.Tick += (sender, e) => Close();
            closeTimer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            closeTimer.Dispose();
            base.OnFormClosed(e);
        }
    }
}
