namespace TagReaderKeyboard
{
    partial class TagGenerator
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
            this.tbxPrefix = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nudIndexFirst = new System.Windows.Forms.NumericUpDown();
            this.nudIndexLast = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxIndexFmt = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblPreviewFirst = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.nudStartNumFirst = new System.Windows.Forms.NumericUpDown();
            this.lblStartNum = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblPreviewLast = new System.Windows.Forms.Label();
            this.nudStartNumLast = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.lblPreview = new System.Windows.Forms.Label();
            this.chkAssignStartNums = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudIndexFirst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudIndexLast)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartNumFirst)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartNumLast)).BeginInit();
            this.SuspendLayout();
            // 
            // tbxPrefix
            // 
            this.tbxPrefix.Location = new System.Drawing.Point(93, 12);
            this.tbxPrefix.Name = "tbxPrefix";
            this.tbxPrefix.Size = new System.Drawing.Size(109, 20);
            this.tbxPrefix.TabIndex = 1;
            this.tbxPrefix.Text = "AAAAA";
            this.tbxPrefix.TextChanged += new System.EventHandler(this.tbx_TextChanged);
            this.tbxPrefix.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbxPrefix_KeyDown);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(150, 245);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 28);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(231, 245);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Tag prefix:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 122);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Index:";
            // 
            // nudIndexFirst
            // 
            this.nudIndexFirst.Location = new System.Drawing.Point(6, 19);
            this.nudIndexFirst.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudIndexFirst.Name = "nudIndexFirst";
            this.nudIndexFirst.Size = new System.Drawing.Size(83, 20);
            this.nudIndexFirst.TabIndex = 7;
            this.nudIndexFirst.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudIndexFirst.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            this.nudIndexFirst.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbxPrefix_KeyDown);
            // 
            // nudIndexLast
            // 
            this.nudIndexLast.Location = new System.Drawing.Point(6, 19);
            this.nudIndexLast.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudIndexLast.Name = "nudIndexLast";
            this.nudIndexLast.Size = new System.Drawing.Size(83, 20);
            this.nudIndexLast.TabIndex = 8;
            this.nudIndexLast.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudIndexLast.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            this.nudIndexLast.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbxPrefix_KeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 41);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Index format:";
            // 
            // tbxIndexFmt
            // 
            this.tbxIndexFmt.Location = new System.Drawing.Point(93, 38);
            this.tbxIndexFmt.Name = "tbxIndexFmt";
            this.tbxIndexFmt.Size = new System.Drawing.Size(109, 20);
            this.tbxIndexFmt.TabIndex = 9;
            this.tbxIndexFmt.Text = "00";
            this.tbxIndexFmt.TextChanged += new System.EventHandler(this.tbx_TextChanged);
            this.tbxIndexFmt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbxPrefix_KeyDown);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblPreviewFirst);
            this.groupBox1.Controls.Add(this.nudStartNumFirst);
            this.groupBox1.Controls.Add(this.nudIndexFirst);
            this.groupBox1.Location = new System.Drawing.Point(93, 101);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(96, 100);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "First Tag";
            // 
            // lblPreviewFirst
            // 
            this.lblPreviewFirst.AutoSize = true;
            this.lblPreviewFirst.Location = new System.Drawing.Point(3, 49);
            this.lblPreviewFirst.Name = "lblPreviewFirst";
            this.lblPreviewFirst.Size = new System.Drawing.Size(54, 13);
            this.lblPreviewFirst.TabIndex = 11;
            this.lblPreviewFirst.Text = "AAAAA01";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 150);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Preview:";
            // 
            // nudStartNumFirst
            // 
            this.nudStartNumFirst.Location = new System.Drawing.Point(6, 72);
            this.nudStartNumFirst.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudStartNumFirst.Name = "nudStartNumFirst";
            this.nudStartNumFirst.Size = new System.Drawing.Size(83, 20);
            this.nudStartNumFirst.TabIndex = 9;
            this.nudStartNumFirst.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudStartNumFirst.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // lblStartNum
            // 
            this.lblStartNum.AutoSize = true;
            this.lblStartNum.Location = new System.Drawing.Point(12, 175);
            this.lblStartNum.Name = "lblStartNum";
            this.lblStartNum.Size = new System.Drawing.Size(57, 13);
            this.lblStartNum.TabIndex = 8;
            this.lblStartNum.Text = "Start Num:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblPreviewLast);
            this.groupBox2.Controls.Add(this.nudStartNumLast);
            this.groupBox2.Controls.Add(this.nudIndexLast);
            this.groupBox2.Location = new System.Drawing.Point(208, 101);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(95, 100);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Last Tag";
            this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // lblPreviewLast
            // 
            this.lblPreviewLast.AutoSize = true;
            this.lblPreviewLast.Location = new System.Drawing.Point(3, 49);
            this.lblPreviewLast.Name = "lblPreviewLast";
            this.lblPreviewLast.Size = new System.Drawing.Size(54, 13);
            this.lblPreviewLast.TabIndex = 11;
            this.lblPreviewLast.Text = "AAAAA00";
            this.lblPreviewLast.Click += new System.EventHandler(this.lblPreviewLast_Click);
            // 
            // nudStartNumLast
            // 
            this.nudStartNumLast.Location = new System.Drawing.Point(6, 72);
            this.nudStartNumLast.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudStartNumLast.Name = "nudStartNumLast";
            this.nudStartNumLast.Size = new System.Drawing.Size(83, 20);
            this.nudStartNumLast.TabIndex = 9;
            this.nudStartNumLast.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudStartNumLast.ValueChanged += new System.EventHandler(this.nudStartNumEnd_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(192, 150);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(13, 13);
            this.label12.TabIndex = 17;
            this.label12.Text = "..";
            // 
            // lblPreview
            // 
            this.lblPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPreview.AutoSize = true;
            this.lblPreview.Location = new System.Drawing.Point(90, 215);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(134, 13);
            this.lblPreview.TabIndex = 18;
            this.lblPreview.Text = "100 tags will be generated.";
            // 
            // chkAssignStartNums
            // 
            this.chkAssignStartNums.AutoSize = true;
            this.chkAssignStartNums.Location = new System.Drawing.Point(93, 68);
            this.chkAssignStartNums.Name = "chkAssignStartNums";
            this.chkAssignStartNums.Size = new System.Drawing.Size(66, 17);
            this.chkAssignStartNums.TabIndex = 19;
            this.chkAssignStartNums.Text = "Override";
            this.chkAssignStartNums.UseVisualStyleBackColor = true;
            this.chkAssignStartNums.CheckedChanged += new System.EventHandler(this.chkAssignStartNums_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Start numbers:";
            // 
            // TagGenerator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 285);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.chkAssignStartNums);
            this.Controls.Add(this.lblPreview);
            this.Controls.Add(this.lblStartNum);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbxIndexFmt);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbxPrefix);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TagGenerator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Tag Generator";
            this.Load += new System.EventHandler(this.TagGenerator_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudIndexFirst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudIndexLast)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartNumFirst)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartNumLast)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbxPrefix;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudIndexFirst;
        private System.Windows.Forms.NumericUpDown nudIndexLast;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbxIndexFmt;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblPreviewFirst;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudStartNumFirst;
        private System.Windows.Forms.Label lblStartNum;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblPreviewLast;
        private System.Windows.Forms.NumericUpDown nudStartNumLast;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblPreview;
        private System.Windows.Forms.CheckBox chkAssignStartNums;
        private System.Windows.Forms.Label label2;
    }
}
