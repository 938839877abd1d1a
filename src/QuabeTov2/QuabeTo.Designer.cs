namespace ValroNix.NetAgent.LiveUpdate
{
	partial class frmLiveUpdate
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.cmdInstall = new System.Windows.Forms.Button();
            this.lblDisplay = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lblDownloaded = new System.Windows.Forms.Label();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.chkListBoxProduct = new System.Windows.Forms.CheckedListBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.mnuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 311);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(393, 16);
            this.progressBar1.TabIndex = 1;
            // 
            // cmdInstall
            // 
            this.cmdInstall.Location = new System.Drawing.Point(161, 258);
            this.cmdInstall.Name = "cmdInstall";
            this.cmdInstall.Size = new System.Drawing.Size(82, 26);
            this.cmdInstall.TabIndex = 2;
            this.cmdInstall.Text = "&Update";
            this.cmdInstall.UseVisualStyleBackColor = true;
            this.cmdInstall.Click += new System.EventHandler(this.cmdInstall_Click);
            // 
            // lblDisplay
            // 
            this.lblDisplay.AutoSize = true;
            this.lblDisplay.Location = new System.Drawing.Point(12, 285);
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Size = new System.Drawing.Size(51, 13);
            this.lblDisplay.TabIndex = 3;
            this.lblDisplay.Text = "lblDisplay";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(330, 336);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // lblDownloaded
            // 
            this.lblDownloaded.AutoSize = true;
            this.lblDownloaded.Location = new System.Drawing.Point(271, 285);
            this.lblDownloaded.Name = "lblDownloaded";
            this.lblDownloaded.Size = new System.Drawing.Size(77, 13);
            this.lblDownloaded.TabIndex = 5;
            this.lblDownloaded.Text = "lblDownloaded";
            this.lblDownloaded.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuConnection});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(419, 24);
            this.mnuMain.TabIndex = 6;
            this.mnuMain.Text = "menuStrip1";
            // 
            // mnuConnection
            // 
            this.mnuConnection.Name = "mnuConnection";
            this.mnuConnection.Size = new System.Drawing.Size(81, 20);
            this.mnuConnection.Text = "&Connection";
            this.mnuConnection.Click += new System.EventHandler(this.mnuConnection_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(15, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(218, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Select the products  you want install.";
            // 
            // chkListBoxProduct
            // 
            this.chkListBoxProduct.BackColor = System.Drawing.SystemColors.Control;
            this.chkListBoxProduct.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.chkListBoxProduct.CausesValidation = false;
            this.chkListBoxProduct.CheckOnClick = true;
            this.chkListBoxProduct.FormattingEnabled = true;
            this.chkListBoxProduct.Location = new System.Drawing.Point(18, 55);
            this.chkListBoxProduct.Name = "chkListBoxProduct";
            this.chkListBoxProduct.Size = new System.Drawing.Size(387, 195);
            this.chkListBoxProduct.TabIndex = 8;
            // 
            // frmLiveUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 368);
            this.Controls.Add(this.chkListBoxProduct);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDownloaded);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.lblDisplay);
            this.Controls.Add(this.cmdInstall);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.mnuMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.mnuMain;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLiveUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Live Update";
            this.Load += new System.EventHandler(this.frmLiveUpdate_Load);
            this.Shown += new System.EventHandler(this.frmLiveUpdate_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLiveUpdate_FormClosing);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
