/*
 * Shows a dialog with two progress bars and a scrolling log box. progressBar2, under the "Layers"
 * label, is driven by the Layers setters, and progressBar1, under progress_text, by the others.
 * Callers should set each bar's maximum before its value, because ProgressBar rejects a Value
 * outside Minimum to Maximum. Each value setter calls Update, so the change paints at once instead
 * of waiting for the message loop.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace NVGClient
{
    /// <summary>
    /// Draws a window with progressbar, when NVG sprites are transfered.
    /// </summary>
    public class ProgressDlg : Form
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so it stays null and only base.Dispose
            // does any work.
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
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.progress_text = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox1);
            this.groupBox3.Controls.Add(this.progressBar2);
            this.groupBox3.Controls.Add(this.progressBar1);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.progress_text);
            this.groupBox3.Location = new System.Drawing.Point(24, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(443, 241);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Progress";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(20, 116);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(394, 111);
            this.textBox1.TabIndex = 2;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(20, 81);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(394, 28);
            this.progressBar1.TabIndex = 1;
            // 
            // progress_text
            // 
            this.progress_text.AutoSize = true;
            this.progress_text.Location = new System.Drawing.Point(17, 65);
            this.progress_text.Name = "progress_text";
            this.progress_text.Size = new System.Drawing.Size(35, 13);
            this.progress_text.TabIndex = 0;
            this.progress_text.Text = "label1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Layers";
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(20, 29);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(394, 28);
            this.progressBar2.TabIndex = 1;
            // 
            // ProgressDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 256);
            this.Controls.Add(this.groupBox3);
            this.Name = "ProgressDlg";
            this.Text = "Sending NVG layers";
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Variables

        private GroupBox groupBox3;
        private System.Windows.Forms.ProgressBar progressBar1;		
        private System.Windows.Forms.Label progress_text;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label label1;

        #endregion

        #region Constructors



        /// <summary>
        /// Windows Form constructor
        /// </summary>
        public ProgressDlg()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

            public void SetProgressText(String text)
            {
                progress_text.Text = text;
            }

            public void SetProgressBarMax(int max)
            {
                // If the new maximum is below the current value, ProgressBar lowers the value to
                // match.
                progressBar1.Maximum = max;
            }

            public void SetProgressBarValue(int value)
            {
                // Throws ArgumentOutOfRangeException when value is outside the bar's range.
                progressBar1.Value = value;
                progressBar1.Update();
            }

            public void SetProgressLayersBarMax(int max)
            {
                progressBar2.Maximum = max;
            }

            public void SetProgressLayersBarValue(int value)
            {
                progressBar2.Value = value;
                progressBar2.Update();
            }

            public void AddProgressComment(String text)
            {
                // Rewrites the whole Text on every append, so each call costs more as the log
                // grows.
                textBox1.Text += text + Environment.NewLine;
                textBox1.SelectionLength = 1;
                // The caret goes on the last character, so ScrollToCaret brings the newest line
                // into view. Text always ends with a newline here, so it is never empty.
                textBox1.SelectionStart = textBox1.Text.Length - 1;
                
                textBox1.ScrollToCaret();
                textBox1.Update();
            }

        #endregion
    }
}
