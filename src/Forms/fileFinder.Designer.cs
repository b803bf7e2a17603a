using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace getTemplatesList.Forms
{
    partial class fileFinder
    {
        private IContainer components = null;

        private Button addFavoriteButton;
        private Label progressLabel;
        private Button folderButton;
        private Button cancelButton;
        private Button openButton;
        private ListView documentsListView;
        private Button clearTextBoxButton;
        private TextBox templateNameTextBox;
        private TreeView folderTreeView;
        private Button favoriteFolderButton;
        private Label label1;
        private Button selectFavoriteFolderButton;
        private Label label2;
        private ListView favoriteFolders;
        private ToolTip addFavoriteFolderToolTip;
        private System.Windows.Forms.ToolTip addFavoriteDocumentToolTip;
        private CheckBox excelCheckbox;
        private CheckBox wordCheckbox;
        private CheckBox pdfCheckbox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(getTemplatesList.Forms.fileFinder));
            this.addFavoriteButton = new System.Windows.Forms.Button();
            this.progressLabel = new System.Windows.Forms.Label();
            this.folderButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.openButton = new System.Windows.Forms.Button();
            this.documentsListView = new System.Windows.Forms.ListView();
            this.clearTextBoxButton = new System.Windows.Forms.Button();
            this.templateNameTextBox = new System.Windows.Forms.TextBox();
            this.folderTreeView = new System.Windows.Forms.TreeView();
            this.favoriteFolderButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.selectFavoriteFolderButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.favoriteFolders = new System.Windows.Forms.ListView();
            this.addFavoriteFolderToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.addFavoriteDocumentToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.excelCheckbox = new System.Windows.Forms.CheckBox();
            this.wordCheckbox = new System.Windows.Forms.CheckBox();
            this.pdfCheckbox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // addFavoriteButton
            // 
            this.addFavoriteButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("addFavoriteButton.BackgroundImage")));
            this.addFavoriteButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.addFavoriteButton.FlatAppearance.BorderSize = 0;
            this.addFavoriteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addFavoriteButton.Location = new System.Drawing.Point(722, 30);
            this.addFavoriteButton.Name = "addFavoriteButton";
            this.addFavoriteButton.Size = new System.Drawing.Size(32, 23);
            this.addFavoriteButton.TabIndex = 25;
            this.addFavoriteDocumentToolTip.SetToolTip(this.addFavoriteButton, "Adds Selected Document To Favorite Documents List");
            this.addFavoriteButton.UseVisualStyleBackColor = false;
            this.addFavoriteButton.Click += new System.EventHandler(this.addFavoriteButton_Click);
            // 
            // progressLabel
            // 
            this.progressLabel.AutoEllipsis = true;
            this.progressLabel.Font = new System.Drawing.Font("Times New Roman", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.progressLabel.Location = new System.Drawing.Point(47, 400);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(707, 21);
            this.progressLabel.TabIndex = 24;
            this.progressLabel.Text = "Temp";
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // folderButton
            // 
            this.folderButton.Location = new System.Drawing.Point(47, 370);
            this.folderButton.Name = "folderButton";
            this.folderButton.Size = new System.Drawing.Size(267, 27);
            this.folderButton.TabIndex = 22;
            this.folderButton.Text = "&SELECT FOLDER";
            this.folderButton.UseVisualStyleBackColor = true;
            this.folderButton.Click += new System.EventHandler(this.folderButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(621, 370);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(133, 27);
            this.cancelButton.TabIndex = 21;
            this.cancelButton.Text = "&CANCEL";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // openButton
            // 
            this.openButton.Location = new System.Drawing.Point(320, 370);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(137, 27);
            this.openButton.TabIndex = 20;
            this.openButton.Text = "&OPEN";
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new System.EventHandler(this.openButton_Click);
            // 
            // documentsListView
            // 
            this.documentsListView.HideSelection = false;
            this.documentsListView.Location = new System.Drawing.Point(320, 57);
            this.documentsListView.MultiSelect = false;
            this.documentsListView.Name = "documentsListView";
            this.documentsListView.Size = new System.Drawing.Size(434, 307);
            this.documentsListView.TabIndex = 18;
            this.documentsListView.UseCompatibleStateImageBehavior = false;
            this.documentsListView.View = System.Windows.Forms.View.List;
            this.documentsListView.DoubleClick += new System.EventHandler(this.documentsListView_DoubleClick);
            this.documentsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.documentsListView_KeyDown);
            // 
            // clearTextBoxButton
            // 
            this.clearTextBoxButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearTextBoxButton.ForeColor = System.Drawing.Color.Red;
            this.clearTextBoxButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.clearTextBoxButton.Location = new System.Drawing.Point(685, 29);
            this.clearTextBoxButton.Name = "clearTextBoxButton";
            this.clearTextBoxButton.Size = new System.Drawing.Size(31, 21);
            this.clearTextBoxButton.TabIndex = 19;
            this.clearTextBoxButton.TabStop = false;
            this.clearTextBoxButton.Text = "X";
            this.clearTextBoxButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.clearTextBoxButton.UseVisualStyleBackColor = true;
            this.clearTextBoxButton.Click += new System.EventHandler(this.clearTextBoxButton_Click);
            // 
            // templateNameTextBox
            // 
            this.templateNameTextBox.Location = new System.Drawing.Point(320, 30);
            this.templateNameTextBox.Name = "templateNameTextBox";
            this.templateNameTextBox.Size = new System.Drawing.Size(396, 20);
            this.templateNameTextBox.TabIndex = 17;
            this.templateNameTextBox.TextChanged += new System.EventHandler(this.templateNameTextBox_TextChanged);
            // 
            // folderTreeView
            // 
            this.folderTreeView.Location = new System.Drawing.Point(47, 57);
            this.folderTreeView.Name = "folderTreeView";
            this.folderTreeView.Size = new System.Drawing.Size(267, 307);
            this.folderTreeView.TabIndex = 26;
            this.folderTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.folderTreeView_KeyDown);
            // 
            // favoriteFolderButton
            // 
            this.favoriteFolderButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("favoriteFolderButton.BackgroundImage")));
            this.favoriteFolderButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.favoriteFolderButton.FlatAppearance.BorderSize = 0;
            this.favoriteFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.favoriteFolderButton.Location = new System.Drawing.Point(282, 30);
            this.favoriteFolderButton.Name = "favoriteFolderButton";
            this.favoriteFolderButton.Size = new System.Drawing.Size(32, 23);
            this.favoriteFolderButton.TabIndex = 28;
            this.addFavoriteFolderToolTip.SetToolTip(this.favoriteFolderButton, "Adds Selected Folder In List to Favorite Folders List");
            this.favoriteFolderButton.UseVisualStyleBackColor = false;
            this.favoriteFolderButton.Click += new System.EventHandler(this.favoriteFolderButton_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(47, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(214, 21);
            this.label1.TabIndex = 29;
            this.label1.Text = "Navigate Directories";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // selectFavoriteFolderButton
            // 
            this.selectFavoriteFolderButton.Location = new System.Drawing.Point(760, 370);
            this.selectFavoriteFolderButton.Name = "selectFavoriteFolderButton";
            this.selectFavoriteFolderButton.Size = new System.Drawing.Size(267, 27);
            this.selectFavoriteFolderButton.TabIndex = 22;
            this.selectFavoriteFolderButton.Text = "&SELECT FOLDER";
            this.selectFavoriteFolderButton.UseVisualStyleBackColor = true;
            this.selectFavoriteFolderButton.Click += new System.EventHandler(this.selectFavoriteFolderButton_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(775, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(214, 21);
            this.label2.TabIndex = 29;
            this.label2.Text = "Favorited Folders";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // favoriteFolders
            // 
            this.favoriteFolders.HideSelection = false;
            this.favoriteFolders.Location = new System.Drawing.Point(760, 57);
            this.favoriteFolders.Name = "favoriteFolders";
            this.favoriteFolders.Size = new System.Drawing.Size(267, 307);
            this.favoriteFolders.TabIndex = 30;
            this.favoriteFolders.UseCompatibleStateImageBehavior = false;
            // 
            // addFavoriteFolderToolTip
            // 
            this.addFavoriteFolderToolTip.AutoPopDelay = 5000;
            this.addFavoriteFolderToolTip.InitialDelay = 100;
            this.addFavoriteFolderToolTip.ReshowDelay = 100;
            this.addFavoriteFolderToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.addFavoriteFolderToolTip.ToolTipTitle = "Add Favorite Folder";
            // 
            // addFavoriteDocumentToolTip
            // 
            this.addFavoriteDocumentToolTip.AutoPopDelay = 5000;
            this.addFavoriteDocumentToolTip.InitialDelay = 100;
            this.addFavoriteDocumentToolTip.ReshowDelay = 100;
            this.addFavoriteDocumentToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.addFavoriteDocumentToolTip.ToolTipTitle = "Add Favorite Document";
            // 
            // excelCheckbox
            // 
            this.excelCheckbox.AutoSize = true;
            this.excelCheckbox.Location = new System.Drawing.Point(320, 418);
            this.excelCheckbox.Name = "excelCheckbox";
            this.excelCheckbox.Size = new System.Drawing.Size(92, 17);
            this.excelCheckbox.TabIndex = 31;
            this.excelCheckbox.Text = "EXCEL ONLY";
            this.excelCheckbox.UseVisualStyleBackColor = true;
            this.excelCheckbox.CheckedChanged += new System.EventHandler(this.excelCheckbox_CheckedChanged);
            // 
            // wordCheckbox
            // 
            this.wordCheckbox.AutoSize = true;
            this.wordCheckbox.Location = new System.Drawing.Point(492, 418);
            this.wordCheckbox.Name = "wordCheckbox";
            this.wordCheckbox.Size = new System.Drawing.Size(93, 17);
            this.wordCheckbox.TabIndex = 31;
            this.wordCheckbox.Text = "WORD ONLY";
            this.wordCheckbox.UseVisualStyleBackColor = true;
            this.wordCheckbox.CheckedChanged += new System.EventHandler(this.wordCheckbox_CheckedChanged);
            // 
            // pdfCheckbox
            // 
            this.pdfCheckbox.AutoSize = true;
            this.pdfCheckbox.Location = new System.Drawing.Point(674, 418);
            this.pdfCheckbox.Name = "pdfCheckbox";
            this.pdfCheckbox.Size = new System.Drawing.Size(79, 17);
            this.pdfCheckbox.TabIndex = 31;
            this.pdfCheckbox.Text = "PDF ONLY";
            this.pdfCheckbox.UseVisualStyleBackColor = true;
            this.pdfCheckbox.CheckedChanged += new System.EventHandler(this.pdfCheckbox_CheckedChanged);
            // 
            // fileFinder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1081, 450);
            this.Controls.Add(this.pdfCheckbox);
            this.Controls.Add(this.wordCheckbox);
            this.Controls.Add(this.excelCheckbox);
            this.Controls.Add(this.favoriteFolders);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.favoriteFolderButton);
            this.Controls.Add(this.folderTreeView);
            this.Controls.Add(this.addFavoriteButton);
            this.Controls.Add(this.selectFavoriteFolderButton);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.folderButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.openButton);
            this.Controls.Add(this.documentsListView);
            this.Controls.Add(this.clearTextBoxButton);
            this.Controls.Add(this.templateNameTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "fileFinder";
            this.Text = "File Finder Deluxe";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
