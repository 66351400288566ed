namespace LorsaLio {
    using System;
    
    
    public partial class SetImageLocation {
        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetImageLocation));
            this.pictureBox_parent = new System.Windows.Forms.PictureBox();
            this.pictureBox_Image = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButton_C = new System.Windows.Forms.RadioButton();
            this.radioButton_BR = new System.Windows.Forms.RadioButton();
            this.radioButton_BL = new System.Windows.Forms.RadioButton();
            this.radioButton_TR = new System.Windows.Forms.RadioButton();
            this.radioButton_TL = new System.Windows.Forms.RadioButton();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_parent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Image)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox_parent
            // 
            this.pictureBox_parent.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.pictureBox_parent.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_parent.Name = "pictureBox_parent";
            this.pictureBox_parent.Size = new System.Drawing.Size(408, 506);
            this.pictureBox_parent.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox_parent.TabIndex = 0;
            this.pictureBox_parent.TabStop = false;
            // 
            // pictureBox_Image
            // 
            this.pictureBox_Image.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pictureBox_Image.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_Image.Name = "pictureBox_Image";
            this.pictureBox_Image.Size = new System.Drawing.Size(178, 181);
            this.pictureBox_Image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_Image.TabIndex = 1;
            this.pictureBox_Image.TabStop = false;
            this.pictureBox_Image.Click += new System.EventHandler(this.pictureBox_Image_Click);
            this.pictureBox_Image.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Image_MouseDown);
            this.pictureBox_Image.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Image_MouseMove);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.radioButton_C);
            this.panel1.Controls.Add(this.radioButton_BR);
            this.panel1.Controls.Add(this.radioButton_BL);
            this.panel1.Controls.Add(this.radioButton_TR);
            this.panel1.Controls.Add(this.radioButton_TL);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Location = new System.Drawing.Point(672, 359);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(196, 190);
            this.panel1.TabIndex = 2;
            // 
            // radioButton_C
            // 
            this.radioButton_C.AutoSize = true;
            this.radioButton_C.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_C.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.radioButton_C.Location = new System.Drawing.Point(38, 58);
            this.radioButton_C.Name = "radioButton_C";
            this.radioButton_C.Size = new System.Drawing.Size(71, 21);
            this.radioButton_C.TabIndex = 11;
            this.radioButton_C.TabStop = true;
            this.radioButton_C.Text = "Center";
            this.radioButton_C.UseVisualStyleBackColor = true;
            this.radioButton_C.CheckedChanged += new System.EventHandler(this.radioButton_C_CheckedChanged);
            // 
            // radioButton_BR
            // 
            this.radioButton_BR.AutoSize = true;
            this.radioButton_BR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_BR.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.radioButton_BR.Location = new System.Drawing.Point(38, 79);
            this.radioButton_BR.Name = "radioButton_BR";
            this.radioButton_BR.Size = new System.Drawing.Size(106, 21);
            this.radioButton_BR.TabIndex = 10;
            this.radioButton_BR.TabStop = true;
            this.radioButton_BR.Text = "BottomRight";
            this.radioButton_BR.UseVisualStyleBackColor = true;
            this.radioButton_BR.CheckedChanged += new System.EventHandler(this.radioButton_BR_CheckedChanged);
            // 
            // radioButton_BL
            // 
            this.radioButton_BL.AutoSize = true;
            this.radioButton_BL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_BL.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.radioButton_BL.Location = new System.Drawing.Point(38, 100);
            this.radioButton_BL.Name = "radioButton_BL";
            this.radioButton_BL.Size = new System.Drawing.Size(97, 21);
            this.radioButton_BL.TabIndex = 9;
            this.radioButton_BL.TabStop = true;
            this.radioButton_BL.Text = "BottomLeft";
            this.radioButton_BL.UseVisualStyleBackColor = true;
            this.radioButton_BL.CheckedChanged += new System.EventHandler(this.radioButton_BL_CheckedChanged);
            // 
            // radioButton_TR
            // 
            this.radioButton_TR.AutoSize = true;
            this.radioButton_TR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_TR.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.radioButton_TR.Location = new System.Drawing.Point(38, 16);
            this.radioButton_TR.Name = "radioButton_TR";
            this.radioButton_TR.Size = new System.Drawing.Size(87, 21);
            this.radioButton_TR.TabIndex = 8;
            this.radioButton_TR.TabStop = true;
            this.radioButton_TR.Text = "TopRight";
            this.radioButton_TR.UseVisualStyleBackColor = true;
            this.radioButton_TR.CheckedChanged += new System.EventHandler(this.radioButtonTR_CheckedChanged);
            // 
            // radioButton_TL
            // 
            this.radioButton_TL.AutoSize = true;
            this.radioButton_TL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_TL.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.radioButton_TL.Location = new System.Drawing.Point(38, 37);
            this.radioButton_TL.Name = "radioButton_TL";
            this.radioButton_TL.Size = new System.Drawing.Size(78, 21);
            this.radioButton_TL.TabIndex = 7;
            this.radioButton_TL.TabStop = true;
            this.radioButton_TL.Text = "TopLeft";
            this.radioButton_TL.UseVisualStyleBackColor = true;
            this.radioButton_TL.CheckedChanged += new System.EventHandler(this.radioButtonTL_CheckedChanged);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(104, 160);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "Set";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(23, 160);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Reset";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.pictureBox_Image);
            this.panel2.Controls.Add(this.pictureBox_parent);
            this.panel2.Location = new System.Drawing.Point(5, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(654, 530);
            this.panel2.TabIndex = 3;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "100%",
            "80%",
            "60%",
            "40%",
            "20%",
            "10%"});
            this.comboBox1.Location = new System.Drawing.Point(665, 5);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 24);
            this.comboBox1.TabIndex = 4;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // SetImageLocation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(868, 549);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SetImageLocation";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "SetImageLocation";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_parent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Image)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.PictureBox pictureBox_parent;
        private System.Windows.Forms.PictureBox pictureBox_Image;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.RadioButton radioButton_C;
        private System.Windows.Forms.RadioButton radioButton_BR;
        private System.Windows.Forms.RadioButton radioButton_BL;
        private System.Windows.Forms.RadioButton radioButton_TR;
        private System.Windows.Forms.RadioButton radioButton_TL;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox comboBox1;
    }
}
