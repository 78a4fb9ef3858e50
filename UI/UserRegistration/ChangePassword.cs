/*
 * Dialog that asks for a user's current password before storing a new one that the caller has
 * already chosen. OK calls Apply. On a mismatch a warning is shown, the box is cleared and the
 * dialog stays open. On a match the new password is written to the User, Ret becomes true and the
 * dialog closes with DialogResult.OK. Cancel or Esc leaves the user unchanged and Ret false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.UserManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.UserRegistration
{
	/// <summary>
	/// Asks for a user's current password before setting the new one (already checked by
	/// UserRegistrationForm). Ret is true when the password was changed.
	/// </summary>
	public class ChangePassword : System.Windows.Forms.Form
	{
		private Label label_Message;
		private Label label_Current;
		private TextBox textBox_Current;
		private Button button_OK;
		private Button button_Cancel;
		private User user;
		private string newPassword;
		/// <summary>
		/// Stays false unless Apply succeeds; the caller reads it through Ret after the dialog
		/// closes.
		/// </summary>
		private bool ret = false;

		public ChangePassword(User user, string newPassword)
		{
			this.user = user;
			this.newPassword = newPassword;
			this.label_Message = new Label();
			this.label_Current = new Label();
			this.textBox_Current = new TextBox();
			this.button_OK = new Button();
			this.button_Cancel = new Button();
			this.SuspendLayout();
			this.label_Message.Location = new Point(16, 14);
			this.label_Message.Size = new Size(300, 20);
			// Shows whose password is being changed, since the dialog has no field for editing the
			// user.
			this.label_Message.Text = ApplicationData.ApplicationData.LocRM.GetString("Login.UserID") + ": " + user.Name;
			this.label_Current.Location = new Point(16, 44);
			this.label_Current.Size = new Size(120, 20);
			this.label_Current.Text = ApplicationData.ApplicationData.LocRM.GetString("ChangePassword.Current");
			this.textBox_Current.Location = new Point(140, 42);
			this.textBox_Current.Size = new Size(170, 20);
			// Uses the same 16-character limit as the login password box.
			this.textBox_Current.MaxLength = 16;
			this.textBox_Current.PasswordChar = '*';
			this.textBox_Current.Name = "textBox_Current";
			this.button_OK.Location = new Point(130, 80);
			this.button_OK.Size = new Size(86, 26);
			this.button_OK.Text = ApplicationData.ApplicationData.LocRM.GetString("Button.OK");
			this.button_OK.Name = "button_OK";
			this.button_OK.Click += new EventHandler(this.button_OK_Click);
			this.button_Cancel.Location = new Point(224, 80);
			this.button_Cancel.Size = new Size(86, 26);
			this.button_Cancel.Text = ApplicationData.ApplicationData.LocRM.GetString("Button.Cancel");
			// The cancel button closes the dialog through its DialogResult alone and has no click
			// handler.
			this.button_Cancel.DialogResult = DialogResult.Cancel;
			// Enter runs button_OK_Click and Esc triggers the cancel button.
			this.AcceptButton = this.button_OK;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new Size(328, 120);
			this.Controls.Add(this.label_Message);
			this.Controls.Add(this.label_Current);
			this.Controls.Add(this.textBox_Current);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "ChangePassword";
			this.Text = ApplicationData.ApplicationData.LocRM.GetString("ChangePassword.Title");
			this.ResumeLayout(false);
		}

		/// <summary>
		/// true when the password was changed.
		/// </summary>
		public bool Ret
		{
			get { return ret; }
		}

		private void button_OK_Click(object sender, EventArgs e)
		{
			if (!Apply())
			{
				// A wrong entry leaves the dialog open so the user can try again. This code sets
				// no limit on the number of attempts.
				MessageBox.Show(this, ApplicationData.ApplicationData.LocRM.GetString("ChangePassword.WrongPassword"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.textBox_Current.Clear();
				this.textBox_Current.Focus();
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Sets the new password when the typed current one matches.
		/// </summary>
		private bool Apply()
		{
			// This is an exact, case-sensitive string comparison, so an empty entry matches only
			// an empty stored password.
			if (this.textBox_Current.Text != this.user.Password)
				return false;
			// The new password is taken exactly as it was passed to the constructor; it is not
			// checked again here.
			this.user.Password = this.newPassword;
			this.ret = true;
			return true;
		}
	}
}
