namespace LANDANIX.WitSpellChecker.SpellChecker
{
    partial class FieldSelect
    {
        /// <summary>
        ///Required designer variable.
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
            this.field_listbox = new System.Windows.Forms.ListView();
            this.btn_start = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // field_listbox
            // 
            this.field_listbox.GridLines = true;
            this.field_listbox.HideSelection = false;
            this.field_listbox.Location = new System.Drawing.Point(12, 25);
            this.field_listbox.MultiSelect = false;
            this.field_listbox.Name = "field_listbox";
            this.field_listbox.Size = new System.Drawing.Size(230, 85);
            this.field_listbox.TabIndex = 0;
            this.field_listbox.UseCompatibleStateImageBehavior = false;
            this.field_listbox.View = System.Windows.Forms.View.List;
            // 
            // btn_start
            // 
            this.btn_start.BackgroundImage = global::LANDANIX.WitSpellChecker.Properties.Resources.spellCheckerIcon;
            this.btn_start.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_start.Location = new System.Drawing.Point(243, 25);
            this.btn_start.Name = "btn_start";
            this.btn_start.Size = new System.Drawing.Size(73, 85);
            this.btn_start.TabIndex = 1;
            this.btn_start.UseVisualStyleBackColor = true;
            this.btn_start.Click += new System.EventHandler(this.BtnStartClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Choose field for spell check:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.ErrorImage = global::LANDANIX.WitSpellChecker.Properties.Resources.evretec_logo;
            this.pictureBox1.Image = global::LANDANIX.WitSpellChecker.Properties.Resources.evretec_logo;
            this.pictureBox1.InitialImage = global::LANDANIX.WitSpellChecker.Properties.Resources.evretec_logo;
            this.pictureBox1.Location = new System.Drawing.Point(215, 116);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(101, 23);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 122);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Created By Jane Doe";
            // 
            // FieldSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(323, 144);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_start);
            this.Controls.Add(this.field_listbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimumSize = new System.Drawing.Size(329, 146);
            this.Name = "FieldSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Work Item Fields Collection";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView field_listbox;
        private System.Windows.Forms.Button btn_start;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
    }
}
