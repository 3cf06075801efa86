/*
 * Shows a fixed-size settings dialog that moves scan options between the current user's registry,
 * a DigitizeEngine and the form's controls. When the form is shown, stored values are pushed into
 * the engine only if the stored digitizer model matches the engine's, and the controls are then
 * filled from the engine. Each control's change handler opens its own short-lived DigitizeEngine
 * and writes the new value to it, so the engine is updated before OK is pressed. OK reads the
 * values back from a new engine, writes them to the registry, checks the averaging and scan-length
 * boxes, and disposes the form; Cancel only disposes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace IxveZa
{
    //This class defines things that MAY be able to be changed by a "non-Windows-admin" "User".
    public partial class AdvancedForm : Form
    {
        private  static  bool  UserMode=true; // for now basically dummped the UserMode ability.

        #region BoilerPlateCode
        #region private members
        // <summary>
        // Required designer variable.
        // </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox ckb12BitHigh;
        private System.Windows.Forms.ComboBox cbxLut;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox ckbToolkitLog;
        private System.Windows.Forms.TextBox tbxImgFolder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDirBrowser;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox ckbWhiteIsZero;
        private System.Windows.Forms.CheckBox ckbInvertDisplay;
        private System.Windows.Forms.TextBox tbxAvgCnt;
        private System.Windows.Forms.TextBox tbxInch;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ckbDSMode;

        /// <summary>
        /// Last checked averaging count; assigned only in btnOK_Click, where an out-of-range entry
        /// becomes 1.
        /// </summary>
        private int gAvgCnt;
        /// <summary>
        /// Last checked scan length in inches; assigned only in btnOK_Click, where an out-of-range
        /// entry becomes 51.
        /// </summary>
        private int gInches;
        #endregion

        #region constructors
        /// <summary>
        /// Only builds the controls; stored settings are loaded later, in AdvancedForm_Shown.
        /// </summary>
        public AdvancedForm()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }
        #endregion
        #region cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private System.ComponentModel.Container components = null;

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckbDSMode = new System.Windows.Forms.CheckBox();
            this.ckbInvertDisplay = new System.Windows.Forms.CheckBox();
            this.ckbWhiteIsZero = new System.Windows.Forms.CheckBox();
            this.btnDirBrowser = new System.Windows.Forms.Button();
            this.tbxImgFolder = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ckb12BitHigh = new System.Windows.Forms.CheckBox();
            this.cbxLut = new System.Windows.Forms.ComboBox();
            this.ckbToolkitLog = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbxAvgCnt = new System.Windows.Forms.TextBox();
            this.tbxInch = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckbDSMode);
            this.groupBox1.Controls.Add(this.ckbInvertDisplay);
            this.groupBox1.Controls.Add(this.ckbWhiteIsZero);
            this.groupBox1.Controls.Add(this.btnDirBrowser);
            this.groupBox1.Controls.Add(this.tbxImgFolder);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ckb12BitHigh);
            this.groupBox1.Controls.Add(this.cbxLut);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(259, 154);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Settings";
            // 
            // ckbDSMode
            // 
            this.ckbDSMode.AutoSize = true;
            this.ckbDSMode.BackColor = System.Drawing.SystemColors.Control;
            this.ckbDSMode.Location = new System.Drawing.Point(138, 46);
            this.ckbDSMode.Name = "ckbDSMode";
            this.ckbDSMode.Size = new System.Drawing.Size(71, 17);
            this.ckbDSMode.TabIndex = 9;
            this.ckbDSMode.Text = "DS Mode";
            this.ckbDSMode.UseVisualStyleBackColor = false;
            this.ckbDSMode.CheckedChanged += new System.EventHandler(this.ckbDSMode_CheckedChanged);
            // 
            // ckbInvertDisplay
            // 
            this.ckbInvertDisplay.AutoSize = true;
            this.ckbInvertDisplay.Location = new System.Drawing.Point(138, 69);
            this.ckbInvertDisplay.Name = "ckbInvertDisplay";
            this.ckbInvertDisplay.Size = new System.Drawing.Size(115, 17);
            this.ckbInvertDisplay.TabIndex = 8;
            this.ckbInvertDisplay.Text = "Invert Pixel Display";
            this.ckbInvertDisplay.UseVisualStyleBackColor = true;
            this.ckbInvertDisplay.Visible = false;
            this.ckbInvertDisplay.CheckedChanged += new System.EventHandler(this.ckbInvertDisplay_CheckedChanged);
            // 
            // ckbWhiteIsZero
            // 
            this.ckbWhiteIsZero.AutoSize = true;
            this.ckbWhiteIsZero.Location = new System.Drawing.Point(6, 69);
            this.ckbWhiteIsZero.Name = "ckbWhiteIsZero";
            this.ckbWhiteIsZero.Size = new System.Drawing.Size(89, 17);
            this.ckbWhiteIsZero.TabIndex = 7;
            this.ckbWhiteIsZero.Text = "White is Zero";
            this.ckbWhiteIsZero.UseVisualStyleBackColor = true;
            this.ckbWhiteIsZero.CheckedChanged += new System.EventHandler(this.ckbWhiteIsZero_CheckedChanged);
            // 
            // btnDirBrowser
            // 
            this.btnDirBrowser.Location = new System.Drawing.Point(228, 118);
            this.btnDirBrowser.Name = "btnDirBrowser";
            this.btnDirBrowser.Size = new System.Drawing.Size(25, 23);
            this.btnDirBrowser.TabIndex = 6;
            this.btnDirBrowser.Text = "...";
            this.btnDirBrowser.UseVisualStyleBackColor = true;
            this.btnDirBrowser.Click += new System.EventHandler(this.btnDirBrowser_Click);
            // 
            // tbxImgFolder
            // 
            this.tbxImgFolder.Location = new System.Drawing.Point(6, 118);
            this.tbxImgFolder.Name = "tbxImgFolder";
            this.tbxImgFolder.Size = new System.Drawing.Size(216, 20);
            this.tbxImgFolder.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Directory for image files:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "LUT:";
            // 
            // ckb12BitHigh
            // 
            this.ckb12BitHigh.AutoSize = true;
            this.ckb12BitHigh.Location = new System.Drawing.Point(6, 46);
            this.ckb12BitHigh.Name = "ckb12BitHigh";
            this.ckb12BitHigh.Size = new System.Drawing.Size(78, 17);
            this.ckb12BitHigh.TabIndex = 1;
            this.ckb12BitHigh.Text = "12 Bit High";
            this.ckb12BitHigh.UseVisualStyleBackColor = true;
            this.ckb12BitHigh.CheckedChanged += new System.EventHandler(this.ckb12BitHigh_CheckedChanged);
            // 
            // cbxLut
            // 
            this.cbxLut.FormattingEnabled = true;
            this.cbxLut.Items.AddRange(new object[] {
            "Log",
            "Linear"});
            this.cbxLut.Location = new System.Drawing.Point(43, 19);
            this.cbxLut.Name = "cbxLut";
            this.cbxLut.Size = new System.Drawing.Size(121, 21);
            this.cbxLut.TabIndex = 0;
            this.cbxLut.Text = "LUT";
            this.cbxLut.SelectedIndexChanged += new System.EventHandler(this.cbxLut_SelectedIndexChanged);
            // 
            // ckbToolkitLog
            // 
            this.ckbToolkitLog.AutoSize = true;
            this.ckbToolkitLog.Location = new System.Drawing.Point(6, 19);
            this.ckbToolkitLog.Name = "ckbToolkitLog";
            this.ckbToolkitLog.Size = new System.Drawing.Size(64, 17);
            this.ckbToolkitLog.TabIndex = 3;
            this.ckbToolkitLog.Text = "Logging";
            this.ckbToolkitLog.UseVisualStyleBackColor = true;
            this.ckbToolkitLog.CheckedChanged += new System.EventHandler(this.ckbToolkitLog_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(197, 227);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ckbToolkitLog);
            this.groupBox2.Location = new System.Drawing.Point(13, 173);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(125, 48);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "GARTEDOR Toolkit";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(116, 227);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tbxAvgCnt
            // 
            this.tbxAvgCnt.Location = new System.Drawing.Point(217, 173);
            this.tbxAvgCnt.Name = "tbxAvgCnt";
            this.tbxAvgCnt.ShortcutsEnabled = false;
            this.tbxAvgCnt.Size = new System.Drawing.Size(49, 20);
            this.tbxAvgCnt.TabIndex = 6;
            this.tbxAvgCnt.Text = "1";
            // 
            // tbxInch
            // 
            this.tbxInch.Location = new System.Drawing.Point(217, 199);
            this.tbxInch.Name = "tbxInch";
            this.tbxInch.Size = new System.Drawing.Size(49, 20);
            this.tbxInch.TabIndex = 7;
            this.tbxInch.Text = "51";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(120, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Lines To Average";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(120, 202);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Inches to Scan";
            // 
            // AdvancedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 257);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbxInch);
            this.Controls.Add(this.tbxAvgCnt);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(300, 295);
            this.MinimumSize = new System.Drawing.Size(300, 295);
            this.Name = "AdvancedForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Advanced";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AdvancedForm_FormClosed);
            this.Load += new System.EventHandler(this.AdvancedForm_Load);
            this.Shown += new System.EventHandler(this.AdvancedForm_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion


        /// <summary>
        /// Loading happens on Shown, after the controls exist, so assigning their values raises the
        /// change handlers below.
        /// </summary>
        private void AdvancedForm_Shown(object sender, EventArgs e)
        {
            using (DigitizeEngine DE = new DigitizeEngine())
            {
                string szValue;
                // Opened read-only; if the key is missing, nothing is changed and the controls
                // keep their designer defaults, such as 1 and 51 in the two text boxes.
                RegistryKey rKey1 = Registry.CurrentUser.OpenSubKey("Software\\GARTEDOR\\IxveZa");
                //Make sure the registry key exists before access
                if (rKey1 != null)
                {
                    try
                    {
                        // A missing DigitizerModel reads as "0". Non-numeric text makes
                        // Convert.ToInt32 throw; the finally only releases the key before the
                        // exception leaves the handler.
                        szValue = rKey1.GetValue("DigitizerModel", "0").ToString();
                        // Stored settings are applied only when the saved model equals the
                        // engine's; for example, a stored "3" matches only if GetDigitizerModel
                        // returns 3.
                        if (DE.GetDigitizerModel() == Convert.ToInt32(szValue))
                        {
                            //The Registry data is read in to the DEll.
                            szValue = rKey1.GetValue("LUTIndex", 0).ToString();
                            int nLUTIndex = Convert.ToInt32(szValue);
                            DE.SetScanLUTIndex(nLUTIndex);

                            // Booleans saved by btnOK_Click come back as the strings "True" or
                            // "False", so only an exact "False" turns the option off; any other
                            // text, such as "0", turns it on.
                            szValue = rKey1.GetValue("12BitHigh", false).ToString();
                            if (szValue == "False")
                            {
                                DE.Set12BitHigh(false);
                            }
                            else
                            {
                                DE.Set12BitHigh(true);
                            }

                            szValue = rKey1.GetValue("WhiteIsZero", false).ToString();
                            if (szValue == "False")
                            {
                                DE.SetWhiteIsZero(false);
                            }
                            else
                            {
                                DE.SetWhiteIsZero(true);
                            }

                            szValue = rKey1.GetValue("InvertDisplay", false).ToString();
                            if (szValue == "False")
                            {
                                DE.SetInvertDisplay(false);
                            }
                            else
                            {
                                DE.SetInvertDisplay(true);
                            }

                            // Used when no FileDir value has been saved yet.
                            szValue = rKey1.GetValue("FileDir", "C:\\GARTEDOR Images\\").ToString();
                            DE.SetFolderName(szValue);

                            szValue = rKey1.GetValue("TkLogging", false).ToString();
                            if (szValue == "False")
                            {
                                DE.SetToolkitLog(false);
                            }
                            else
                            {
                                DE.SetToolkitLog(true);
                            }

                            szValue = rKey1.GetValue("DSMode", false).ToString();
                            if (szValue == "False")
                            {
                                DE.SetDSMode(false);
                            }
                            else
                            {
                                DE.SetDSMode(true);
                            }

                            //Get Current Values
                            cbxLut.SelectedIndex = DE.GetScanLUTIndex();
                            // These assignments, like the SelectedIndex one above, raise the
                            // matching change handler when the value differs, which writes the
                            // same value back to the engine.
                            ckb12BitHigh.Checked = DE.Get12BitHigh();
                            ckbWhiteIsZero.Checked = DE.GetWhiteIsZero();
                            ckbInvertDisplay.Checked = DE.GetInvertDisplay();
                            tbxImgFolder.Text = DE.GetFolderName();
                            ckbToolkitLog.Checked = DE.GetToolkitLog();
                            ckbDSMode.Checked = DE.GetDSMode();
                        }
                        else
                        {
                            // Only these four controls are reset on a model mismatch; White is
                            // Zero, Invert Pixel Display and DS Mode keep their current states,
                            // and each change raised here is also pushed to the engine.
                            cbxLut.SelectedIndex = 0;
                            ckb12BitHigh.Checked = false;
                            tbxImgFolder.Text = "C:\\GARTEDOR Images\\";
                            ckbToolkitLog.Checked = false;
                        }

                    }
                    finally
                    {
                        rKey1.Dispose();
                    }
                }
            }
        }

        private void AdvancedForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //This code was moved to BtnOK_Click. If there was a "release cycle" between the
            // OK and this "Form close" then there would be a chance the user's settings
            // would be lost. 
        }

        /// <summary>
        /// Intentionally empty; all loading is done in AdvancedForm_Shown.
        /// </summary>
        private void AdvancedForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The values saved come from a new engine instance, not from the controls, so they reflect
        /// what the change handlers and AdvancedForm_Shown last set.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string Msg, Err;
            using (DigitizeEngine DE = new DigitizeEngine())
            {
                //Save Settings into the registry
                RegistryKey rKey1 = Registry.CurrentUser.OpenSubKey("Software",true);
                //Make sure the registry key exists before access
                if (rKey1 != null)
                {
                    // Opens or creates the same subkey that AdvancedForm_Shown reads, through the
                    // writable Software key.
                    RegistryKey rKey2 = rKey1.CreateSubKey("GARTEDOR\\IxveZa");
                    if (rKey2 != null)
                    {
                        //try wrapped around the setting of the registry
                        try
                        {
                            // The integer is stored as a DWORD, while the booleans are stored as
                            // "True"/"False" strings, which is the form the Shown handler compares
                            // against.
                            rKey2.SetValue("LUTIndex", DE.GetScanLUTIndex());
                            rKey2.SetValue("12BitHigh", DE.Get12BitHigh());
                            rKey2.SetValue("WhiteIsZero", DE.GetWhiteIsZero());
                            rKey2.SetValue("InvertDisplay", DE.GetInvertDisplay());
                            rKey2.SetValue("FileDir", DE.GetFolderName());
                            rKey2.SetValue("TkLogging", DE.GetToolkitLog());
                            rKey2.SetValue("DSMode", DE.GetDSMode());
                        }
                        catch (Exception)
                        {
                            // Returning here leaves the form open and skips the count and inch
                            // checks.
                            return;
                        }
                        int nAvgCnt;
                        // TryParse yields 0 for text that is not a number, so entering "abc" fails
                        // the range test and becomes 1.
                        int.TryParse(tbxAvgCnt.Text, out nAvgCnt);
                        gAvgCnt = nAvgCnt;
                        if ((nAvgCnt < 1) || (nAvgCnt > 64))
                        {
                            Err = "TeltaNia";
                            Msg = "Warning: Average count must be between 1 and 64 setting to 1. ";
                            MessageBox.Show(Msg, Err);
                            gAvgCnt = 1;
                        }
                        // The count is sent to the engine only while its text box is visible; it
                        // is never written to the registry.
                        if (tbxAvgCnt.Visible)
                           DE.SetAverageCount(gAvgCnt);

                        int nInches;
                        int.TryParse(tbxInch.Text, out nInches);
                        gInches = nInches;
                        // For example, "250" or an empty box gives a warning and a scan length of
                        // 51.
                        if ((nInches < 1) || (nInches > 200))
                        {
                            Err = "TeltaNia";
                            Msg = "Warning: Scan must be 1 to 200 inches setting to 51. ";
                            MessageBox.Show(Msg, Err);
                            gInches = 51;
                        }
                        // The inch value always reaches the engine but is not stored in the
                        // registry.
                        DE.SetInches(gInches);
                        
                        //Close the Regestry Keys
                        rKey2.Close();
                        rKey1.Close();
                        // Disposing closes the dialog, and this is reached only when both registry
                        // keys were opened.
                        if (this != null) this.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Closes without writing the registry; values already pushed to the engine by the change
        /// handlers stay as they are.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (this != null) this.Dispose();
        }


        /// <summary>
        /// The dialog starts at the engine's current folder; on Cancel, neither the engine nor the
        /// text box changes. Text typed directly into the folder box is not passed to the engine by
        /// any handler here.
        /// </summary>
        private void btnDirBrowser_Click(object sender, EventArgs e)
        {
            using (DigitizeEngine DE = new DigitizeEngine())
            {
                folderBrowserDialog1.SelectedPath = DE.GetFolderName();
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    DE.SetFolderName(folderBrowserDialog1.SelectedPath);
                    // The box shows the folder as read back from the engine, not the raw dialog
                    // path.
                    tbxImgFolder.Text = DE.GetFolderName();
                }
            }
        }

        private void cbxLut_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (DigitizeEngine DE = new DigitizeEngine())
            {
                // The index is the position in the list, so 0 is "Log" and 1 is "Linear".
                DE.SetScanLUTIndex(cbxLut.SelectedIndex);
            }
        }

        /// <summary>
        /// Passes the new check state straight to the engine, as the other check box handlers do.
        /// </summary>
        private void ckb12BitHigh_CheckedChanged(object sender, EventArgs e)
        {
            using (DigitizeEngine DE = new DigitizeEngine())
            {
                if (ckb12BitHigh.Checked == false)
                {
                    DE.Set12BitHigh(false);
                }
                else
                {
                    DE.Set12BitHigh(true);
                }
            }
        }

        private void ckbToolkitLog_CheckedChanged(object sender, EventArgs e)
        {
            using (DigitizeEngine DE = new DigitizeEngine())
            {
                if (ckbToolkitLog.Checked == false)
                {
                    DE.SetToolkitLog(false);
                }
                else
                {
                    DE.SetToolkitLog(true);
                }
            }
        }

        private void ckbWhiteIsZero_CheckedChanged(object sender, EventArgs e)
        {
            using (DigitizeEngine DE = new DigitizeEngine())
            {
                if (ckbWhiteIsZero.Checked == false)
                {
                    DE.SetWhiteIsZero(false);
                }
                else
                {
                    DE.SetWhiteIsZero(true);
                }
            }
        }

        /// <summary>
        /// This check box is hidden by the designer, so it changes only when AdvancedForm_Shown
        /// sets it from the engine.
        /// </summary>
        private void ckbInvertDisplay_CheckedChanged(object sender, EventArgs e)
        {
            using (DigitizeEngine DE = new DigitizeEngine())
            {
                if (ckbInvertDisplay.Checked == false)
                {
                    DE.SetInvertDisplay(false);
                }
                else
                {
                    DE.SetInvertDisplay(true);
                }
            }
        }

        /// <summary>
        /// Runs both for user clicks and for the assignment made in AdvancedForm_Shown.
        /// </summary>
        private void ckbDSMode_CheckedChanged(object sender, EventArgs e)
        {
            using (DigitizeEngine DE = new DigitizeEngine())
            {
                if (ckbDSMode.Checked == false)
                {
                    DE.SetDSMode(false);
                }
                else
                {
                    DE.SetDSMode(true);
                }
            }
        }
    }
}
