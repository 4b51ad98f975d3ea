/*
 * A borderless window for choosing a language and a DPI value, exposed through the public combo
 * box and numeric field. On Load it selects the combo item that matches SelectedLanguage. Mouse
 * handlers let the user drag the window by its client area, and Paint draws a thin outline in
 * place of the missing border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorviLio
{
    public class SettingsForm : Form
    {
        public string SelectedLanguage = "ENGLISH";
        public SettingsForm()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components = null;
        private Button btnCloseLanguageWindow;
        public Label lblLanguage;
        public ComboBox cmbLanguage;
        public Label lblDpi;
        public NumericUpDown nudDpi;
        private void LanguageForm_Load(object sender, EventArgs e)
        {
            try
            {
                // This runs on Load, so SelectedLanguage must be assigned before the form is shown
                // to have any effect.
                cmbLanguage.SelectedItem = SelectedLanguage;
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Issue during cmbLanguage setting: " + Ex.GetType().ToString() + "\r\n" + Ex.Message, "ERROR");
            }
        }

        private void btnCloseLanguageWindow_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LanguageForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            using (Pen graypen = new Pen(SystemColors.ControlText, 0.1f))
            {
                // Subtracting one keeps the right and bottom edges of the outline inside the
                // window.
                graphics.DrawRectangle(graypen, 0, 0, this.Width - 1, this.Height - 1);
            }
        }

        bool mouseDown = false;
        /// <summary>
        /// Client coordinates of the press, the point that stays under the cursor while dragging.
        /// </summary>
        private Point lastLocation;
        private void LanguageForm_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;
            lastLocation = e.Location;
        }

        private void LanguageForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                // Example: pressed at (10,5), then moved to (14,5), the form shifts right by 4.
                this.Location = new Point(
                        (this.Location.X - lastLocation.X) + e.X, (this.Location.Y - lastLocation.Y) + e.Y);

                // Repaints at once so the window keeps up with the drag.
                this.Update();
            }
        }

        private void LanguageForm_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDown = false;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.btnCloseLanguageWindow = new Button();
            this.lblLanguage = new Label();
            this.cmbLanguage = new ComboBox();
            this.lblDpi = new Label();
            this.nudDpi = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudDpi)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCloseLanguageWindow
            // 
            this.btnCloseLanguageWindow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCloseLanguageWindow.BackColor = Color.Crimson;
            this.btnCloseLanguageWindow.FlatAppearance.BorderSize = 0;
            this.btnCloseLanguageWindow.FlatStyle = FlatStyle.Flat;
            this.btnCloseLanguageWindow.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Bold);
            this.btnCloseLanguageWindow.ForeColor = SystemColors.HighlightText;
            this.btnCloseLanguageWindow.Location = new Point(306, 7);
            this.btnCloseLanguageWindow.Name = "btnCloseLanguageWindow";
            this.btnCloseLanguageWindow.Size = new Size(68, 58);
            this.btnCloseLanguageWindow.TabIndex = 8;
            this.btnCloseLanguageWindow.Text = "X";
            this.btnCloseLanguageWindow.UseVisualStyleBackColor = false;
            this.btnCloseLanguageWindow.Click += new EventHandler(this.btnCloseLanguageWindow_Click);
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Font = new Font("Microsoft Sans Serif", 15.75F);
            this.lblLanguage.Location = new Point(18, 113);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new Size(114, 25);
            this.lblLanguage.TabIndex = 141;
            this.lblLanguage.Text = "Language:";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLanguage.Font = new Font("Microsoft Sans Serif", 15.75F);
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Items.AddRange(new object[] {
            "ENGLISH",
            "ITALIAN"});
            this.cmbLanguage.Location = new Point(152, 110);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new Size(199, 33);
            this.cmbLanguage.TabIndex = 142;
            // 
            // lblDpi
            // 
            this.lblDpi.AutoSize = true;
            this.lblDpi.Font = new Font("Microsoft Sans Serif", 15.75F);
            this.lblDpi.Location = new Point(18, 193);
            this.lblDpi.Name = "lblDpi";
            this.lblDpi.Size = new Size(52, 25);
            this.lblDpi.TabIndex = 143;
            this.lblDpi.Text = "DPI:";
            // 
            // nudDpi
            // 
            this.nudDpi.Font = new Font("Microsoft Sans Serif", 20.25F);
            this.nudDpi.Location = new Point(152, 185);
            this.nudDpi.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.nudDpi.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudDpi.Name = "nudDpi";
            this.nudDpi.Size = new Size(199, 38);
            this.nudDpi.TabIndex = 144;
            this.nudDpi.Value = new decimal(new int[] { 96, 0, 0, 0 });
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(382, 268);
            this.Controls.Add(this.nudDpi);
            this.Controls.Add(this.lblDpi);
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.btnCloseLanguageWindow);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingsForm";
            this.Text = "LanguageForm";
            this.Load += new EventHandler(this.LanguageForm_Load);
            this.Paint += new PaintEventHandler(this.LanguageForm_Paint);
            this.MouseDown += new MouseEventHandler(this.LanguageForm_MouseDown);
            this.MouseMove += new MouseEventHandler(this.LanguageForm_MouseMove);
            this.MouseUp += new MouseEventHandler(this.LanguageForm_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.nudDpi)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
