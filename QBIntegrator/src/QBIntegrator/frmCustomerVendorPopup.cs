/*
 * Shows a modal dialog that asks whether a Vendor/Customer name found in QuickBooks should be
 * linked to the existing record or added as a new one, and returns the choice as a ButtonAction.
 * ShowMessage builds the form, fills both labels, optionally hides the link button and blocks in
 * ShowDialog. The two click handlers store the choice in the static field and close the form, and
 * ShowMessage then returns it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace QBIntegrator.UserInterface
{
    public class FrmCustomerVendorPopup : Form
    {
        /// <summary>
        /// Shared by every instance, so only one popup may be open at a time for the result to be
        /// reliable.
        /// </summary>
        private static ButtonAction buttonAction;
        /// <summary>
        /// The embedded line breaks split this text into three lines, which must fit inside
        /// lblMessage's fixed 535x70 area because that label does not auto-size.
        /// </summary>
        private const string _message = "We found below Vendor/Customer in QuickBooks under the same name. \nSelect 'Link to existing' or click 'Add new' to create a new Vendor/Customer in QuickBooks \nusing a unique name:";
        private IContainer components = null;
        private Button btnLinkExisting;
        private Button btnAddNew;
        private Label lblMessage;
        private Label lblName;
        public FrmCustomerVendorPopup()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Offers 'Link to existing' only when connectToExisting is set, that is when a record of
        /// the same name was found.
        /// </summary>
        public static ButtonAction ShowMessage(string name, bool connectToExisting = true)
        {
            // Reset first so that closing the dialog without pressing a button returns DoNothing,
            // not the previous choice.
            buttonAction = ButtonAction.DoNothing;
            FrmCustomerVendorPopup popup = new FrmCustomerVendorPopup();
            popup.btnLinkExisting.Visible = connectToExisting;
            popup.lblMessage.Text = _message;
            popup.lblName.Text = name;
            popup.btnLinkExisting.Focus();
            popup.BringToFront();
            // Blocks until a button handler calls Close, which sets buttonAction before this
            // method reads it.
            popup.ShowDialog();
            return buttonAction;
        }
        private void btnLinkExisting_Click(object sender, EventArgs e)
        {
            buttonAction = ButtonAction.LinkExisting;
            this.Close();
        }
        private void btnAddNew_Click(object sender, EventArgs e)
        {
            buttonAction = ButtonAction.AddNew;
            this.Close();
        }
        /// <summary>
        /// InitializeComponent never assigns components, so it stays null here and only the base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The "label1" and "label2" texts set here are placeholders that ShowMessage overwrites.
        /// The Click wiring below is what links each button to its handler and so to the returned
        /// result.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmCustomerVendorPopup));
            this.btnLinkExisting = new Button();
            this.btnAddNew = new Button();
            this.lblMessage = new Label();
            this.lblName = new Label();
            this.SuspendLayout();
            // 
            // btnLinkExisting
            // 
            this.btnLinkExisting.Location = new Point(230, 156);
            this.btnLinkExisting.Name = "btnLinkExisting";
            this.btnLinkExisting.Size = new Size(139, 35);
            this.btnLinkExisting.TabIndex = 0;
            this.btnLinkExisting.Text = "Link to existing";
            this.btnLinkExisting.UseVisualStyleBackColor = true;
            this.btnLinkExisting.Click += new EventHandler(this.btnLinkExisting_Click);
            // 
            // btnAddNew
            // 
            this.btnAddNew.Location = new Point(395, 156);
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.Size = new Size(131, 35);
            this.btnAddNew.TabIndex = 1;
            this.btnAddNew.Text = "Add New";
            this.btnAddNew.UseVisualStyleBackColor = true;
            this.btnAddNew.Click += new EventHandler(this.btnAddNew_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new Font("Segoe UI", 9.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new Point(12, 18);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(535, 70);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "label1";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new Font("Segoe UI", 10.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new Point(12, 104);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(50, 19);
            this.lblName.TabIndex = 3;
            this.lblName.Text = "label2";
            // 
            // frmCustomerVendorPopup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new Size(559, 203);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnAddNew);
            this.Controls.Add(this.btnLinkExisting);
            this.Cursor = Cursors.Default;
            this.DoubleBuffered = true;
            this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCustomerVendorPopup";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Valravik™ QuickBooks Integrator";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
