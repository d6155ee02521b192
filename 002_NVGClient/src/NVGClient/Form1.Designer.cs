namespace NVGClient {
    partial class Form1 {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownLabelSize = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownLinesWidth = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cancelhighlite = new System.Windows.Forms.Button();
            this.highliteselected = new System.Windows.Forms.Button();
            this.layers3d_lb = new System.Windows.Forms.CheckedListBox();
            this.sendTo3D = new System.Windows.Forms.Button();
            this.moveTo3D = new System.Windows.Forms.Button();
            this.removeFrom3D = new System.Windows.Forms.Button();
            this.listBoxNvgItems = new System.Windows.Forms.ListBox();
            this.set3Dposition = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLabelSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLinesWidth)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(24, 21);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox1.Size = new System.Drawing.Size(156, 186);
            this.listBox1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numericUpDownLabelSize);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.numericUpDownLinesWidth);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Location = new System.Drawing.Point(28, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(209, 309);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "NVG Server layers";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(59, 278);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Label size :";
            // 
            // numericUpDownLabelSize
            // 
            this.numericUpDownLabelSize.Location = new System.Drawing.Point(131, 276);
            this.numericUpDownLabelSize.Name = "numericUpDownLabelSize";
            this.numericUpDownLabelSize.Size = new System.Drawing.Size(49, 20);
            this.numericUpDownLabelSize.TabIndex = 2;
            this.numericUpDownLabelSize.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(59, 254);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Lines width :";
            // 
            // numericUpDownLinesWidth
            // 
            this.numericUpDownLinesWidth.Location = new System.Drawing.Point(131, 252);
            this.numericUpDownLinesWidth.Name = "numericUpDownLinesWidth";
            this.numericUpDownLinesWidth.Size = new System.Drawing.Size(49, 20);
            this.numericUpDownLinesWidth.TabIndex = 2;
            this.numericUpDownLinesWidth.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(24, 214);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(156, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Refresh from NVG Server";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cancelhighlite);
            this.groupBox2.Controls.Add(this.highliteselected);
            this.groupBox2.Controls.Add(this.layers3d_lb);
            this.groupBox2.Controls.Add(this.sendTo3D);
            this.groupBox2.Location = new System.Drawing.Point(297, 18);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(174, 309);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "3D View layers";
            // 
            // cancelhighlite
            // 
            this.cancelhighlite.Location = new System.Drawing.Point(24, 268);
            this.cancelhighlite.Name = "cancelhighlite";
            this.cancelhighlite.Size = new System.Drawing.Size(136, 23);
            this.cancelhighlite.TabIndex = 5;
            this.cancelhighlite.Text = "Cancel highlite";
            this.cancelhighlite.UseVisualStyleBackColor = true;
            this.cancelhighlite.Click += new System.EventHandler(this.cancelhighlite_Click);
            // 
            // highliteselected
            // 
            this.highliteselected.Location = new System.Drawing.Point(24, 239);
            this.highliteselected.Name = "highliteselected";
            this.highliteselected.Size = new System.Drawing.Size(136, 23);
            this.highliteselected.TabIndex = 4;
            this.highliteselected.Text = "Highlite selected";
            this.highliteselected.UseVisualStyleBackColor = true;
            this.highliteselected.Click += new System.EventHandler(this.highliteselected_Click);
            // 
            // layers3d_lb
            // 
            this.layers3d_lb.FormattingEnabled = true;
            this.layers3d_lb.Location = new System.Drawing.Point(13, 26);
            this.layers3d_lb.Name = "layers3d_lb";
            this.layers3d_lb.Size = new System.Drawing.Size(147, 169);
            this.layers3d_lb.TabIndex = 3;
            this.layers3d_lb.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck);
            // 
            // sendTo3D
            // 
            this.sendTo3D.Location = new System.Drawing.Point(24, 210);
            this.sendTo3D.Name = "sendTo3D";
            this.sendTo3D.Size = new System.Drawing.Size(136, 23);
            this.sendTo3D.TabIndex = 2;
            this.sendTo3D.Text = "Send to 3D";
            this.sendTo3D.UseVisualStyleBackColor = true;
            this.sendTo3D.Click += new System.EventHandler(this.sendTo3D_Click);
            // 
            // moveTo3D
            // 
            this.moveTo3D.Location = new System.Drawing.Point(242, 78);
            this.moveTo3D.Name = "moveTo3D";
            this.moveTo3D.Size = new System.Drawing.Size(51, 23);
            this.moveTo3D.TabIndex = 4;
            this.moveTo3D.Text = ">>";
            this.moveTo3D.UseVisualStyleBackColor = true;
            this.moveTo3D.Click += new System.EventHandler(this.moveTo3D_Click);
            // 
            // removeFrom3D
            // 
            this.removeFrom3D.Location = new System.Drawing.Point(242, 117);
            this.removeFrom3D.Name = "removeFrom3D";
            this.removeFrom3D.Size = new System.Drawing.Size(51, 23);
            this.removeFrom3D.TabIndex = 5;
            this.removeFrom3D.Text = "<<";
            this.removeFrom3D.UseVisualStyleBackColor = true;
            this.removeFrom3D.Click += new System.EventHandler(this.removeFrom3D_Click);
            // 
            // listBoxNvgItems
            // 
            this.listBoxNvgItems.FormattingEnabled = true;
            this.listBoxNvgItems.Location = new System.Drawing.Point(14, 26);
            this.listBoxNvgItems.Name = "listBoxNvgItems";
            this.listBoxNvgItems.Size = new System.Drawing.Size(317, 225);
            this.listBoxNvgItems.TabIndex = 6;
            // 
            // set3Dposition
            // 
            this.set3Dposition.Location = new System.Drawing.Point(94, 268);
            this.set3Dposition.Name = "set3Dposition";
            this.set3Dposition.Size = new System.Drawing.Size(145, 23);
            this.set3Dposition.TabIndex = 7;
            this.set3Dposition.Text = "Move to Item Position";
            this.set3Dposition.UseVisualStyleBackColor = true;
            this.set3Dposition.Click += new System.EventHandler(this.set3Dposition_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.set3Dposition);
            this.groupBox3.Controls.Add(this.listBoxNvgItems);
            this.groupBox3.Location = new System.Drawing.Point(492, 18);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(347, 308);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Nvg Items List";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 343);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.removeFrom3D);
            this.Controls.Add(this.moveTo3D);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form1";
            this.Text = "NVG Client for 3D view";
            this.Load += new System.EventHandler(this.LoadNVGService);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLabelSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLinesWidth)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button sendTo3D;
        private System.Windows.Forms.Button moveTo3D;
        private System.Windows.Forms.Button removeFrom3D;
        private System.Windows.Forms.CheckedListBox layers3d_lb;
        private System.Windows.Forms.Button cancelhighlite;
        private System.Windows.Forms.Button highliteselected;
        private System.Windows.Forms.ListBox listBoxNvgItems;
        private System.Windows.Forms.Button set3Dposition;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownLinesWidth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownLabelSize;  
    }
}
