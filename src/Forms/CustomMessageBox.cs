/*
 * Shows a small modal dialog with a one-line message, an optional read-only second line (typically
 * a path), and OK or Yes/No buttons. Show builds the form, fills and shows the controls from its
 * arguments, and returns what ShowDialog returns. The button handlers set that DialogResult before
 * closing. The using block disposes the form once the result is returned.
 */
using System;
using System.Windows.Forms;

namespace getTemplatesList.Forms
{
    public class CustomMessageBox : Form
    {
        private Label labelMessage;
        private TextBox pathTextBox;
        private Button buttonOK;
        private Button buttonYes;
        private Button buttonNo;
        private System.ComponentModel.IContainer components = null;

        public CustomMessageBox()
        {
            InitializeComponent();
        }

        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons)
        {
            using (CustomMessageBox customMessageBox = new CustomMessageBox())
            {
                customMessageBox.Text = caption;

                // Split the message to extract the main label and the path
                string[] messageParts = message.Split(new[] { "\n" }, StringSplitOptions.None);
                // Only the first two parts are used: for "Saved\nC:\Out\a.txt" the label gets
                // "Saved" and the text box gets "C:\Out\a.txt"; any third line is dropped.
                customMessageBox.labelMessage.Text = messageParts[0];

                if (messageParts.Length > 1)
                {
                    customMessageBox.pathTextBox.Text = messageParts[1];
                    customMessageBox.pathTextBox.Visible = true;
                }
                else
                {
                    customMessageBox.pathTextBox.Visible = false;
                }

                // Configure buttons based on the requested button type
                customMessageBox.buttonOK.Visible = buttons == MessageBoxButtons.OK;
                // Yes and No both show for YesNo and YesNoCancel, and OK shows only for OK. Any
                // other value, such as OKCancel, leaves no button visible.
                customMessageBox.buttonYes.Visible = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel;
                customMessageBox.buttonNo.Visible = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel;

                return customMessageBox.ShowDialog();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three buttons share the row at y=68, with OK rightmost, then Yes, then No. The label
        /// has a fixed 360-pixel width, so a long first line does not widen the dialog. The
        /// read-only, non-wrapping text box lets a long path be scrolled and copied.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.pathTextBox = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // labelMessage
            this.labelMessage.AutoSize = false; // Disables automatic resizing
            this.labelMessage.Location = new System.Drawing.Point(13, 13);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(360, 20); // Fixed width
            this.labelMessage.TabIndex = 0;

            // pathTextBox
            this.pathTextBox.Location = new System.Drawing.Point(13, 36);
            this.pathTextBox.Name = "pathTextBox";
            this.pathTextBox.Size = new System.Drawing.Size(360, 20); // Fixed width
            this.pathTextBox.TabIndex = 4;
            this.pathTextBox.ReadOnly = true;
            this.pathTextBox.ScrollBars = ScrollBars.Horizontal;
            this.pathTextBox.WordWrap = false;

            // buttonOK
            this.buttonOK.Location = new System.Drawing.Point(298, 68);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            // buttonYes
            this.buttonYes.Location = new System.Drawing.Point(217, 68);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(75, 23);
            this.buttonYes.TabIndex = 2;
            this.buttonYes.Text = "&Yes";
            this.buttonYes.UseVisualStyleBackColor = true;
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);

            // buttonNo
            this.buttonNo.Location = new System.Drawing.Point(136, 68);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(75, 23);
            this.buttonNo.TabIndex = 3;
            this.buttonNo.Text = "&No";
            this.buttonNo.UseVisualStyleBackColor = true;
            this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);

            // CustomMessageBox
            this.ClientSize = new System.Drawing.Size(385, 101); // Wider dialog box
            this.Controls.Add(this.pathTextBox);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelMessage);
            this.Name = "CustomMessageBox";
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
