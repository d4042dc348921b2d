namespace ExampleApp
{
    partial class ExampleForm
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
            this.serverLabel = new System.Windows.Forms.Label();
            this.deviceLabel = new System.Windows.Forms.Label();
            this.serverSelector = new System.Windows.Forms.ComboBox();
            this.serverConnectButton = new System.Windows.Forms.Button();
            this.deviceSelector = new System.Windows.Forms.ComboBox();
            this.deviceConnectButton = new System.Windows.Forms.Button();
            this.deviceCanvas = new System.Windows.Forms.PictureBox();
            this.serverConnectionDescLabel = new System.Windows.Forms.Label();
            this.deviceConnectionDescLabel = new System.Windows.Forms.Label();
            this.serverConnectionLabel = new System.Windows.Forms.Label();
            this.deviceConnectionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.deviceCanvas)).BeginInit();
            this.SuspendLayout();
            // 
            // serverLabel
            // 
            this.serverLabel.AutoSize = true;
            this.serverLabel.Location = new System.Drawing.Point(12, 17);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Size = new System.Drawing.Size(68, 13);
            this.serverLabel.TabIndex = 0;
            this.serverLabel.Text = "OmniScript Servers:";
            // 
            // deviceLabel
            // 
            this.deviceLabel.AutoSize = true;
            this.deviceLabel.Location = new System.Drawing.Point(36, 49);
            this.deviceLabel.Name = "deviceLabel";
            this.deviceLabel.Size = new System.Drawing.Size(44, 13);
            this.deviceLabel.TabIndex = 1;
            this.deviceLabel.Text = "Device:";
            // 
            // serverSelector
            // 
            this.serverSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.serverSelector.FormattingEnabled = true;
            this.serverSelector.Location = new System.Drawing.Point(86, 14);
            this.serverSelector.Name = "serverSelector";
            this.serverSelector.Size = new System.Drawing.Size(327, 21);
            this.serverSelector.TabIndex = 2;
            // 
            // serverConnectButton
            // 
            this.serverConnectButton.Location = new System.Drawing.Point(419, 14);
            this.serverConnectButton.Name = "serverConnectButton";
            this.serverConnectButton.Size = new System.Drawing.Size(75, 23);
            this.serverConnectButton.TabIndex = 3;
            this.serverConnectButton.Text = "Connect";
            this.serverConnectButton.UseVisualStyleBackColor = true;
            this.serverConnectButton.Click += new System.EventHandler(this.ServerConnectButton_Click);
            // 
            // deviceSelector
            // 
            this.deviceSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deviceSelector.Enabled = false;
            this.deviceSelector.FormattingEnabled = true;
            this.deviceSelector.Location = new System.Drawing.Point(86, 46);
            this.deviceSelector.Name = "deviceSelector";
            this.deviceSelector.Size = new System.Drawing.Size(327, 21);
            this.deviceSelector.TabIndex = 4;
            // 
            // deviceConnectButton
            // 
            this.deviceConnectButton.Enabled = false;
            this.deviceConnectButton.Location = new System.Drawing.Point(419, 44);
            this.deviceConnectButton.Name = "deviceConnectButton";
            this.deviceConnectButton.Size = new System.Drawing.Size(75, 23);
            this.deviceConnectButton.TabIndex = 5;
            this.deviceConnectButton.Text = "Connect";
            this.deviceConnectButton.UseVisualStyleBackColor = true;
            this.deviceConnectButton.Click += new System.EventHandler(this.DeviceConnectButton_Click);
            // 
            // deviceCanvas
            // 
            this.deviceCanvas.BackColor = System.Drawing.Color.White;
            this.deviceCanvas.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.deviceCanvas.Location = new System.Drawing.Point(12, 84);
            this.deviceCanvas.Name = "deviceCanvas";
            this.deviceCanvas.Size = new System.Drawing.Size(480, 128);
            this.deviceCanvas.TabIndex = 6;
            this.deviceCanvas.TabStop = false;
            // 
            // serverConnectionDescLabel
            // 
            this.serverConnectionDescLabel.AutoSize = true;
            this.serverConnectionDescLabel.Location = new System.Drawing.Point(18, 231);
            this.serverConnectionDescLabel.Name = "serverConnectionDescLabel";
            this.serverConnectionDescLabel.Size = new System.Drawing.Size(98, 13);
            this.serverConnectionDescLabel.TabIndex = 7;
            this.serverConnectionDescLabel.Text = "Server Connection:";
            // 
            // deviceConnectionDescLabel
            // 
            this.deviceConnectionDescLabel.AutoSize = true;
            this.deviceConnectionDescLabel.Location = new System.Drawing.Point(15, 257);
            this.deviceConnectionDescLabel.Name = "deviceConnectionDescLabel";
            this.deviceConnectionDescLabel.Size = new System.Drawing.Size(101, 13);
            this.deviceConnectionDescLabel.TabIndex = 8;
            this.deviceConnectionDescLabel.Text = "Device Connection:";
            // 
            // serverConnectionLabel
            // 
            this.serverConnectionLabel.AutoSize = true;
            this.serverConnectionLabel.ForeColor = System.Drawing.Color.Red;
            this.serverConnectionLabel.Location = new System.Drawing.Point(122, 231);
            this.serverConnectionLabel.Name = "serverConnectionLabel";
            this.serverConnectionLabel.Size = new System.Drawing.Size(73, 13);
            this.serverConnectionLabel.TabIndex = 9;
            this.serverConnectionLabel.Text = "Disconnected";
            // 
            // deviceConnectionLabel
            // 
            this.deviceConnectionLabel.AutoSize = true;
            this.deviceConnectionLabel.ForeColor = System.Drawing.Color.Red;
            this.deviceConnectionLabel.Location = new System.Drawing.Point(122, 257);
            this.deviceConnectionLabel.Name = "deviceConnectionLabel";
            this.deviceConnectionLabel.Size = new System.Drawing.Size(73, 13);
            this.deviceConnectionLabel.TabIndex = 10;
            this.deviceConnectionLabel.Text = "Disconnected";
            // 
            // ExampleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 283);
            this.Controls.Add(this.deviceConnectionLabel);
            this.Controls.Add(this.serverConnectionLabel);
            this.Controls.Add(this.deviceConnectionDescLabel);
            this.Controls.Add(this.serverConnectionDescLabel);
            this.Controls.Add(this.deviceCanvas);
            this.Controls.Add(this.deviceConnectButton);
            this.Controls.Add(this.deviceSelector);
            this.Controls.Add(this.serverConnectButton);
            this.Controls.Add(this.serverSelector);
            this.Controls.Add(this.deviceLabel);
            this.Controls.Add(this.serverLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ExampleForm";
            this.Text = "Obvodex OmniScript - C# API Example";
            this.Load += new System.EventHandler(this.ExampleForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.deviceCanvas)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.Label deviceLabel;
        private System.Windows.Forms.ComboBox serverSelector;
        private System.Windows.Forms.Button serverConnectButton;
        private System.Windows.Forms.ComboBox deviceSelector;
        private System.Windows.Forms.Button deviceConnectButton;
        private System.Windows.Forms.PictureBox deviceCanvas;
        private System.Windows.Forms.Label serverConnectionDescLabel;
        private System.Windows.Forms.Label deviceConnectionDescLabel;
        private System.Windows.Forms.Label serverConnectionLabel;
        private System.Windows.Forms.Label deviceConnectionLabel;
    }
}
