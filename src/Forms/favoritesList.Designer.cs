namespace getTemplatesList.Forms
{
    partial class favoritesList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.addFavoriteButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.openButton = new System.Windows.Forms.Button();
            this.documentsListView = new System.Windows.Forms.ListView();
            this.clearTextBoxButton = new System.Windows.Forms.Button();
            this.favoriteNameTextBox = new System.Windows.Forms.TextBox();
            this.browseFavoriteButton = new System.Windows.Forms.Button();
            this.deleteFavoriteButton = new System.Windows.Forms.Button();
            this.editFileDescriptionButton = new System.Windows.Forms.Button();
            this.assignShortcutButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // addFavoriteButton
            // 
            this.addFavoriteButton.Location = new System.Drawing.Point(12, 352);
            this.addFavoriteButton.Name = "addFavoriteButton";
            this.addFavoriteButton.Size = new System.Drawing.Size(132, 27);
            this.addFavoriteButton.TabIndex = 21;
            this.addFavoriteButton.Text = "&ADD FAVORITE";
            this.addFavoriteButton.UseVisualStyleBackColor = true;
            this.addFavoriteButton.Click += new System.EventHandler(this.addFavoriteButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(634, 411);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(106, 27);
            this.cancelButton.TabIndex = 20;
            this.cancelButton.Text = "&CANCEL";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // openButton
            // 
            this.openButton.Location = new System.Drawing.Point(12, 411);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(106, 27);
            this.openButton.TabIndex = 19;
            this.openButton.Text = "&OPEN";
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new System.EventHandler(this.openButton_Click);
            // 
            // documentsListView
            // 
            this.documentsListView.HideSelection = false;
            this.documentsListView.Location = new System.Drawing.Point(12, 76);
            this.documentsListView.Name = "documentsListView";
            this.documentsListView.Size = new System.Drawing.Size(728, 270);
            this.documentsListView.TabIndex = 15;
            this.documentsListView.UseCompatibleStateImageBehavior = false;
            this.documentsListView.View = System.Windows.Forms.View.List;
            this.documentsListView.DoubleClick += new System.EventHandler(this.documentsListView_DoubleClick);
            // 
            // clearTextBoxButton
            // 
            this.clearTextBoxButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearTextBoxButton.ForeColor = System.Drawing.Color.Red;
            this.clearTextBoxButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.clearTextBoxButton.Location = new System.Drawing.Point(707, 12);
            this.clearTextBoxButton.Name = "clearTextBoxButton";
            this.clearTextBoxButton.Size = new System.Drawing.Size(33, 21);
            this.clearTextBoxButton.TabIndex = 16;
            this.clearTextBoxButton.TabStop = false;
            this.clearTextBoxButton.Text = "X";
            this.clearTextBoxButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.clearTextBoxButton.UseVisualStyleBackColor = true;
            this.clearTextBoxButton.Click += new System.EventHandler(this.clearTextBoxButton_Click);
            // 
            // favoriteNameTextBox
            // 
            this.favoriteNameTextBox.Location = new System.Drawing.Point(12, 12);
            this.favoriteNameTextBox.Name = "favoriteNameTextBox";
            this.favoriteNameTextBox.Size = new System.Drawing.Size(728, 20);
            this.favoriteNameTextBox.TabIndex = 14;
            this.favoriteNameTextBox.TextChanged += new System.EventHandler(this.favoriteNameTextBox_TextChanged);
            // 
            // browseFavoriteButton
            // 
            this.browseFavoriteButton.Location = new System.Drawing.Point(150, 352);
            this.browseFavoriteButton.Name = "browseFavoriteButton";
            this.browseFavoriteButton.Size = new System.Drawing.Size(151, 27);
            this.browseFavoriteButton.TabIndex = 22;
            this.browseFavoriteButton.Text = "&BROWSE FOR FAVORITE";
            this.browseFavoriteButton.UseVisualStyleBackColor = true;
            this.browseFavoriteButton.Click += new System.EventHandler(this.browseFavoriteButton_Click);
            // 
            // deleteFavoriteButton
            // 
            this.deleteFavoriteButton.Location = new System.Drawing.Point(459, 352);
            this.deleteFavoriteButton.Name = "deleteFavoriteButton";
            this.deleteFavoriteButton.Size = new System.Drawing.Size(143, 27);
            this.deleteFavoriteButton.TabIndex = 23;
            this.deleteFavoriteButton.Text = "&DELETE FAVORITE";
            this.deleteFavoriteButton.UseVisualStyleBackColor = true;
            this.deleteFavoriteButton.Click += new System.EventHandler(this.deleteFavoriteButton_Click);
            // 
            // editFileDescriptionButton
            // 
            this.editFileDescriptionButton.Location = new System.Drawing.Point(608, 352);
            this.editFileDescriptionButton.Name = "editFileDescriptionButton";
            this.editFileDescriptionButton.Size = new System.Drawing.Size(132, 27);
            this.editFileDescriptionButton.TabIndex = 24;
            this.editFileDescriptionButton.Text = "&EDIT DESCRIPTION";
            this.editFileDescriptionButton.UseVisualStyleBackColor = true;
            this.editFileDescriptionButton.Click += new System.EventHandler(this.editFileDescriptionButton_Click);
            // 
            // assignShortcutButton
            // 
            this.assignShortcutButton.Location = new System.Drawing.Point(307, 352);
            this.assignShortcutButton.Name = "assignShortcutButton";
            this.assignShortcutButton.Size = new System.Drawing.Size(146, 27);
            this.assignShortcutButton.TabIndex = 23;
            this.assignShortcutButton.Text = "ASSIGN S&HORTCUT";
            this.assignShortcutButton.UseVisualStyleBackColor = true;
            this.assignShortcutButton.Click += new System.EventHandler(this.assignShortcutButton_Click);
            // 
            // favoritesList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 459);
            this.Controls.Add(this.editFileDescriptionButton);
            this.Controls.Add(this.assignShortcutButton);
            this.Controls.Add(this.deleteFavoriteButton);
            this.Controls.Add(this.browseFavoriteButton);
            this.Controls.Add(this.addFavoriteButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.openButton);
            this.Controls.Add(this.documentsListView);
            this.Controls.Add(this.clearTextBoxButton);
            this.Controls.Add(this.favoriteNameTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "favoritesList";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Favourite List - Files";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.favoritesList_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button addFavoriteButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button openButton;
        private System.Windows.Forms.ListView documentsListView;
        private System.Windows.Forms.Button clearTextBoxButton;
        private System.Windows.Forms.TextBox favoriteNameTextBox;
        private System.Windows.Forms.Button browseFavoriteButton;
        private System.Windows.Forms.Button deleteFavoriteButton;
        private System.Windows.Forms.Button editFileDescriptionButton;
        private System.Windows.Forms.Button assignShortcutButton;
    }
}
