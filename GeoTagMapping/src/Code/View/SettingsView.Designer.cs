using GeoTagMapping.Code.Controller;
using GeoTagMapping.Code.Model;
using System;
using System.Windows.Forms;
namespace GeoTagMapping.Code.View
{
    partial class SettingsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbColorSettings;
        private System.Windows.Forms.ComboBox cbBad;
        private System.Windows.Forms.ComboBox cbAverage;
        private System.Windows.Forms.ComboBox cbGood;
        private System.Windows.Forms.Label lbBad;
        private System.Windows.Forms.Label lbAverage;
        private System.Windows.Forms.Label lbGood;
        private System.Windows.Forms.TextBox tbBad;
        private System.Windows.Forms.TextBox tbAverage;
        private System.Windows.Forms.TextBox tbGood;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label lbMaxZoomDistance;
        private System.Windows.Forms.TextBox tbMaxZoomDistance;
        private System.Windows.Forms.Label lbMeter;
        private System.Windows.Forms.Label lbDefaultIndicator;
        private System.Windows.Forms.ComboBox cbDefaultIndicator;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbShowIndex;
        private SettingsControl mControl;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsView));
            this.gbColorSettings = new System.Windows.Forms.GroupBox();
            this.tbBad = new System.Windows.Forms.TextBox();
            this.tbAverage = new System.Windows.Forms.TextBox();
            this.tbGood = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbBad = new System.Windows.Forms.ComboBox();
            this.cbAverage = new System.Windows.Forms.ComboBox();
            this.cbGood = new System.Windows.Forms.ComboBox();
            this.lbBad = new System.Windows.Forms.Label();
            this.lbAverage = new System.Windows.Forms.Label();
            this.lbGood = new System.Windows.Forms.Label();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.lbMaxZoomDistance = new System.Windows.Forms.Label();
            this.tbMaxZoomDistance = new System.Windows.Forms.TextBox();
            this.lbMeter = new System.Windows.Forms.Label();
            this.lbDefaultIndicator = new System.Windows.Forms.Label();
            this.cbDefaultIndicator = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbShowIndex = new System.Windows.Forms.CheckBox();
            this.gbColorSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbColorSettings
            // 
            this.gbColorSettings.Controls.Add(this.tbBad);
            this.gbColorSettings.Controls.Add(this.tbAverage);
            this.gbColorSettings.Controls.Add(this.tbGood);
            this.gbColorSettings.Controls.Add(this.label5);
            this.gbColorSettings.Controls.Add(this.label4);
            this.gbColorSettings.Controls.Add(this.cbBad);
            this.gbColorSettings.Controls.Add(this.cbAverage);
            this.gbColorSettings.Controls.Add(this.cbGood);
            this.gbColorSettings.Controls.Add(this.lbBad);
            this.gbColorSettings.Controls.Add(this.lbAverage);
            this.gbColorSettings.Controls.Add(this.lbGood);
            this.gbColorSettings.Location = new System.Drawing.Point(12, 12);
            this.gbColorSettings.Name = "gbColorSettings";
            this.gbColorSettings.Size = new System.Drawing.Size(285, 145);
            this.gbColorSettings.TabIndex = 0;
            this.gbColorSettings.TabStop = false;
            this.gbColorSettings.Text = "Color Settings";
            // 
            // tbBad
            // 
            this.tbBad.Location = new System.Drawing.Point(171, 108);
            this.tbBad.MaxLength = 10;
            this.tbBad.Name = "tbBad";
            this.tbBad.Size = new System.Drawing.Size(95, 20);
            this.tbBad.TabIndex = 11;
            // 
            // tbAverage
            // 
            this.tbAverage.Location = new System.Drawing.Point(171, 80);
            this.tbAverage.MaxLength = 10;
            this.tbAverage.Name = "tbAverage";
            this.tbAverage.Size = new System.Drawing.Size(95, 20);
            this.tbAverage.TabIndex = 10;
            // 
            // tbGood
            // 
            this.tbGood.Location = new System.Drawing.Point(171, 54);
            this.tbGood.MaxLength = 10;
            this.tbGood.Name = "tbGood";
            this.tbGood.Size = new System.Drawing.Size(95, 20);
            this.tbGood.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(168, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Value";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(60, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Color";
            // 
            // cbBad
            // 
            this.cbBad.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbBad.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbBad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBad.FormattingEnabled = true;
            this.cbBad.Location = new System.Drawing.Point(63, 107);
            this.cbBad.Name = "cbBad";
            this.cbBad.Size = new System.Drawing.Size(92, 21);
            this.cbBad.TabIndex = 7;
            // 
            // cbAverage
            // 
            this.cbAverage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbAverage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbAverage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAverage.FormattingEnabled = true;
            this.cbAverage.Location = new System.Drawing.Point(63, 81);
            this.cbAverage.Name = "cbAverage";
            this.cbAverage.Size = new System.Drawing.Size(92, 21);
            this.cbAverage.TabIndex = 6;
            // 
            // cbGood
            // 
            this.cbGood.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbGood.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbGood.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGood.FormattingEnabled = true;
            this.cbGood.Location = new System.Drawing.Point(63, 54);
            this.cbGood.Name = "cbGood";
            this.cbGood.Size = new System.Drawing.Size(92, 21);
            this.cbGood.TabIndex = 5;
            // 
            // lbBad
            // 
            this.lbBad.AutoSize = true;
            this.lbBad.Location = new System.Drawing.Point(8, 107);
            this.lbBad.Name = "lbBad";
            this.lbBad.Size = new System.Drawing.Size(26, 13);
            this.lbBad.TabIndex = 4;
            this.lbBad.Text = "Bad";
            // 
            // lbAverage
            // 
            this.lbAverage.AutoSize = true;
            this.lbAverage.Location = new System.Drawing.Point(8, 79);
            this.lbAverage.Name = "lbAverage";
            this.lbAverage.Size = new System.Drawing.Size(47, 13);
            this.lbAverage.TabIndex = 3;
            this.lbAverage.Text = "Average";
            // 
            // lbGood
            // 
            this.lbGood.AutoSize = true;
            this.lbGood.Location = new System.Drawing.Point(8, 54);
            this.lbGood.Name = "lbGood";
            this.lbGood.Size = new System.Drawing.Size(33, 13);
            this.lbGood.TabIndex = 2;
            this.lbGood.Text = "Good";
            // 
            // btOk
            // 
            this.btOk.Location = new System.Drawing.Point(328, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(112, 22);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(328, 40);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(112, 22);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // lbMaxZoomDistance
            // 
            this.lbMaxZoomDistance.AutoSize = true;
            this.lbMaxZoomDistance.Location = new System.Drawing.Point(18, 214);
            this.lbMaxZoomDistance.Name = "lbMaxZoomDistance";
            this.lbMaxZoomDistance.Size = new System.Drawing.Size(126, 13);
            this.lbMaxZoomDistance.TabIndex = 5;
            this.lbMaxZoomDistance.Text = "Maximum Zoom Distance";
            // 
            // tbMaxZoomDistance
            // 
            this.tbMaxZoomDistance.Location = new System.Drawing.Point(181, 211);
            this.tbMaxZoomDistance.MaxLength = 10;
            this.tbMaxZoomDistance.Name = "tbMaxZoomDistance";
            this.tbMaxZoomDistance.Size = new System.Drawing.Size(95, 20);
            this.tbMaxZoomDistance.TabIndex = 12;
            // 
            // lbMeter
            // 
            this.lbMeter.AutoSize = true;
            this.lbMeter.Location = new System.Drawing.Point(282, 214);
            this.lbMeter.Name = "lbMeter";
            this.lbMeter.Size = new System.Drawing.Size(34, 13);
            this.lbMeter.TabIndex = 12;
            this.lbMeter.Text = "Meter";
            // 
            // lbDefaultIndicator
            // 
            this.lbDefaultIndicator.AutoSize = true;
            this.lbDefaultIndicator.Location = new System.Drawing.Point(18, 186);
            this.lbDefaultIndicator.Name = "lbDefaultIndicator";
            this.lbDefaultIndicator.Size = new System.Drawing.Size(85, 13);
            this.lbDefaultIndicator.TabIndex = 13;
            this.lbDefaultIndicator.Text = "Default Indicator";
            // 
            // cbDefaultIndicator
            // 
            this.cbDefaultIndicator.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbDefaultIndicator.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbDefaultIndicator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefaultIndicator.FormattingEnabled = true;
            this.cbDefaultIndicator.Location = new System.Drawing.Point(181, 178);
            this.cbDefaultIndicator.Name = "cbDefaultIndicator";
            this.cbDefaultIndicator.Size = new System.Drawing.Size(95, 21);
            this.cbDefaultIndicator.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 242);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Show index";
            // 
            // cbShowIndex
            // 
            this.cbShowIndex.AutoSize = true;
            this.cbShowIndex.Location = new System.Drawing.Point(181, 242);
            this.cbShowIndex.Name = "cbShowIndex";
            this.cbShowIndex.Size = new System.Drawing.Size(15, 14);
            this.cbShowIndex.TabIndex = 16;
            this.cbShowIndex.UseVisualStyleBackColor = true;
            // 
            // SettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 290);
            this.Controls.Add(this.cbShowIndex);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbDefaultIndicator);
            this.Controls.Add(this.lbDefaultIndicator);
            this.Controls.Add(this.lbMeter);
            this.Controls.Add(this.tbMaxZoomDistance);
            this.Controls.Add(this.lbMaxZoomDistance);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.gbColorSettings);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingsView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsView_Load);
            this.gbColorSettings.ResumeLayout(false);
            this.gbColorSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
