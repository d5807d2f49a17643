namespace SyncTimeBRADALIA_Agent
{
    partial class ActivationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ActivationTextBox = new System.Windows.Forms.TextBox();
            this.ActivationButton = new System.Windows.Forms.Button();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.AuthorizationTextBox = new System.Windows.Forms.TextBox();
            this.ActivationLabel = new System.Windows.Forms.Label();
            this.AuthorizationLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ActivationTextBox
            // 
            this.ActivationTextBox.Location = new System.Drawing.Point(107, 33);
            this.ActivationTextBox.Name = "ActivationTextBox";
            this.ActivationTextBox.ReadOnly = true;
            this.ActivationTextBox.Size = new System.Drawing.Size(438, 20);
            this.ActivationTextBox.TabIndex = 0;
            // 
            // ActivationButton
            // 
            this.ActivationButton.Location = new System.Drawing.Point(457, 84);
            this.ActivationButton.Name = "ActivationButton";
            this.ActivationButton.Size = new System.Drawing.Size(88, 23);
            this.ActivationButton.TabIndex = 1;
            this.ActivationButton.Text = "Активировать";
            this.ActivationButton.UseVisualStyleBackColor = true;
            // 
            // MessageLabel
            // 
            this.MessageLabel.AutoSize = true;
            this.MessageLabel.Location = new System.Drawing.Point(12, 9);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(35, 13);
            this.MessageLabel.TabIndex = 2;
            this.MessageLabel.Text = "label1";
            // 
            // AuthorizationTextBox
            // 
            this.AuthorizationTextBox.Location = new System.Drawing.Point(107, 58);
            this.AuthorizationTextBox.Name = "AuthorizationTextBox";
            this.AuthorizationTextBox.Size = new System.Drawing.Size(438, 20);
            this.AuthorizationTextBox.TabIndex = 3;
            // 
            // ActivationLabel
            // 
            this.ActivationLabel.AutoSize = true;
            this.ActivationLabel.Location = new System.Drawing.Point(12, 36);
            this.ActivationLabel.Name = "ActivationLabel";
            this.ActivationLabel.Size = new System.Drawing.Size(82, 13);
            this.ActivationLabel.TabIndex = 4;
            this.ActivationLabel.Text = "Код активации";
            // 
            // AuthorizationLabel
            // 
            this.AuthorizationLabel.AutoSize = true;
            this.AuthorizationLabel.Location = new System.Drawing.Point(12, 61);
            this.AuthorizationLabel.Name = "AuthorizationLabel";
            this.AuthorizationLabel.Size = new System.Drawing.Size(94, 13);
            this.AuthorizationLabel.TabIndex = 5;
            this.AuthorizationLabel.Text = "Код авторизации";
            // 
            // ActivationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 114);
            this.Controls.Add(this.AuthorizationLabel);
            this.Controls.Add(this.ActivationLabel);
            this.Controls.Add(this.AuthorizationTextBox);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.ActivationButton);
            this.Controls.Add(this.ActivationTextBox);
            this.Name = "ActivationForm";
            this.Text = "ActivationForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox ActivationTextBox;
        private System.Windows.Forms.Button ActivationButton;
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.TextBox AuthorizationTextBox;
        private System.Windows.Forms.Label ActivationLabel;
        private System.Windows.Forms.Label AuthorizationLabel;
    }
}
