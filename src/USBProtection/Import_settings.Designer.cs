namespace USBProtection
{
    partial class Import_settings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Import_settings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_filepath = new System.Windows.Forms.TextBox();
            this.btn_browsefile = new System.Windows.Forms.Button();
            this.chk_ftpsetting = new System.Windows.Forms.CheckBox();
            this.chk_emailsetting = new System.Windows.Forms.CheckBox();
            this.chk_General_setting = new System.Windows.Forms.CheckBox();
            this.btn_Import = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txt_filepath);
            this.panel1.Controls.Add(this.btn_browsefile);
            this.panel1.Controls.Add(this.chk_ftpsetting);
            this.panel1.Controls.Add(this.chk_emailsetting);
            this.panel1.Controls.Add(this.chk_General_setting);
            this.panel1.Location = new System.Drawing.Point(-1, -1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(382, 201);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Green;
            this.label1.Location = new System.Drawing.Point(62, 161);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 6;
            // 
            // txt_filepath
            // 
            this.txt_filepath.Location = new System.Drawing.Point(60, 29);
            this.txt_filepath.Name = "txt_filepath";
            this.txt_filepath.ReadOnly = true;
            this.txt_filepath.Size = new System.Drawing.Size(181, 20);
            this.txt_filepath.TabIndex = 5;
            // 
            // btn_browsefile
            // 
            this.btn_browsefile.Location = new System.Drawing.Point(247, 26);
            this.btn_browsefile.Name = "btn_browsefile";
            this.btn_browsefile.Size = new System.Drawing.Size(89, 25);
            this.btn_browsefile.TabIndex = 4;
            this.btn_browsefile.Text = "Open File";
            this.btn_browsefile.UseVisualStyleBackColor = true;
            this.btn_browsefile.Click += new System.EventHandler(this.btn_browsefile_Click);
            // 
            // chk_ftpsetting
            // 
            this.chk_ftpsetting.AutoSize = true;
            this.chk_ftpsetting.Enabled = false;
            this.chk_ftpsetting.Font = new System.Drawing.Font("Verdana", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_ftpsetting.Location = new System.Drawing.Point(60, 131);
            this.chk_ftpsetting.Name = "chk_ftpsetting";
            this.chk_ftpsetting.Size = new System.Drawing.Size(103, 18);
            this.chk_ftpsetting.TabIndex = 2;
            this.chk_ftpsetting.Text = "FTP settings";
            this.chk_ftpsetting.UseVisualStyleBackColor = true;
            // 
            // chk_emailsetting
            // 
            this.chk_emailsetting.AutoSize = true;
            this.chk_emailsetting.Enabled = false;
            this.chk_emailsetting.Font = new System.Drawing.Font("Verdana", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_emailsetting.Location = new System.Drawing.Point(60, 100);
            this.chk_emailsetting.Name = "chk_emailsetting";
            this.chk_emailsetting.Size = new System.Drawing.Size(114, 18);
            this.chk_emailsetting.TabIndex = 1;
            this.chk_emailsetting.Text = "Email settings";
            this.chk_emailsetting.UseVisualStyleBackColor = true;
            // 
            // chk_General_setting
            // 
            this.chk_General_setting.AutoSize = true;
            this.chk_General_setting.Enabled = false;
            this.chk_General_setting.Font = new System.Drawing.Font("Verdana", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_General_setting.Location = new System.Drawing.Point(60, 68);
            this.chk_General_setting.Name = "chk_General_setting";
            this.chk_General_setting.Size = new System.Drawing.Size(216, 18);
            this.chk_General_setting.TabIndex = 0;
            this.chk_General_setting.Text = "General configuration settings";
            this.chk_General_setting.UseVisualStyleBackColor = true;
            // 
            // btn_Import
            // 
            this.btn_Import.Enabled = false;
            this.btn_Import.Font = new System.Drawing.Font("Verdana", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Import.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Import.Location = new System.Drawing.Point(259, 210);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(75, 30);
            this.btn_Import.TabIndex = 3;
            this.btn_Import.Text = "Apply";
            this.btn_Import.UseVisualStyleBackColor = true;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Verdana", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button1.Location = new System.Drawing.Point(55, 210);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 30);
            this.button1.TabIndex = 7;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Verdana", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Location = new System.Drawing.Point(158, 210);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 30);
            this.button2.TabIndex = 8;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Import_settings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ClientSize = new System.Drawing.Size(379, 249);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn_Import);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Import_settings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import settings";
            this.Load += new System.EventHandler(this.Import_settings_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_Import;
        private System.Windows.Forms.CheckBox chk_ftpsetting;
        private System.Windows.Forms.CheckBox chk_emailsetting;
        private System.Windows.Forms.CheckBox chk_General_setting;
        private System.Windows.Forms.Button btn_browsefile;
        private System.Windows.Forms.TextBox txt_filepath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
