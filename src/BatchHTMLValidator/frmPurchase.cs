/*
 * Builds the trial dialog's text from the message type; only the days-remaining case reads and
 * parses the expiry text.
 */
using System;
using System.Windows.Forms;
using Licensing;

namespace BatchHTMLValidator
{
	public enum DisplayMessageType1
	{
		License_Expired,
		License_N_Days_Remaining
	}

	/// <summary>
	/// Trial dialog: says that the trial has expired, or how many days remain until its expiry,
	/// and shows the machine id.
	/// </summary>
	public class frmPurchase : CustomForm
	{
		private Label lblMessage;
		private Label lblMachineId;
		private TextBox txtMachineId;
		private Button btnOK;

		/// <param name="expiryText">The expiry as yyyyMMddHHmmss.</param>
		public frmPurchase(DisplayMessageType1 messageType, string machineId, string expiryText)
		{
			InitializeComponent();
			if (messageType == DisplayMessageType1.License_Expired)
			{
				lblMessage.Text = Localizer.Translate("The trial period has expired.");
			}
			else
			{
				DateTime expiry = LicenseChecker.ParseDate(expiryText);
				// The time of day is dropped before subtracting. An expiry five days ahead at
				// 13:00 gives a Days value of 5, which reads "5 days remain…".
				lblMessage.Text = string.Format(Localizer.Translate("{0} days remain until the trial expires on {1}."), (expiry.Date - DateTime.Today).Days, expiry.ToShortDateString());
			}
			txtMachineId.Text = machineId;
		}

		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.lblMachineId = new System.Windows.Forms.Label();
			this.txtMachineId = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(12, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(336, 30);
			// 
			// lblMachineId
			// 
			this.lblMachineId.AutoSize = true;
			this.lblMachineId.Location = new System.Drawing.Point(12, 53);
			this.lblMachineId.Name = "lblMachineId";
			this.lblMachineId.Text = "Machine ID:";
			// 
			// txtMachineId
			// 
			this.txtMachineId.Location = new System.Drawing.Point(90, 50);
			this.txtMachineId.Name = "txtMachineId";
			this.txtMachineId.ReadOnly = true;
			this.txtMachineId.Size = new System.Drawing.Size(258, 20);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(273, 90);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			// 
			// frmPurchase
			// 
			this.ClientSize = new System.Drawing.Size(360, 125);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.lblMachineId);
			this.Controls.Add(this.txtMachineId);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPurchase";
			this.Text = "Trial";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
