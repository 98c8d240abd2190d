using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ScheduledLaunch
{
    /// <summary>
    /// Dialog for choosing when to be reminded again.
    /// </summary>
    public class DialogCancel : System.Windows.Forms.Form
    {
        private CancelOptions _cancelSelection;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_ToRunLater;
        private System.Windows.Forms.RadioButton radioButton_DontRemind;
        private System.Windows.Forms.RadioButton radioButton_Week;
        private System.Windows.Forms.RadioButton radioButton_Tomorrow;
        private System.Windows.Forms.PictureBox pictureBox_HeaderImage;
        private System.Windows.Forms.Panel panel_HeaderImage;
        private System.Windows.Forms.Label label_ReminderOptions;
        private System.Windows.Forms.Label label_Step3;
        private System.Windows.Forms.Panel panel_Buttons;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Panel panel_Text;
        private System.Windows.Forms.Label label_Step2;
        private System.Windows.Forms.Label label_Step1;
        
		/// <summary>
        /// Reminder dialog constructor.
        /// </summary>
        public DialogCancel(CancelOptions cancelSelection, string resources)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            WriteStrings(resources);

            _cancelSelection = cancelSelection;
            switch(_cancelSelection)
            {
                case CancelOptions.day:
                    radioButton_Tomorrow.Checked = true;
                    break;
                case CancelOptions.week:
                    radioButton_Week.Checked = true;
                    break;
                case CancelOptions.never:
                    radioButton_DontRemind.Checked = true;
                    break;
            }

            button_OK.Focus();
        }

	    private void WriteStrings(string resources)
	    {
            Com.HP.App.HPToolkit.StringFactory strings = new Com.HP.App.HPToolkit.StringFactory(resources, Application.StartupPath);

            this.Text      = strings.GetString("res_DialogTitle");
            this.AccessibleName = strings.GetString("res_DialogTitle");

            label_ReminderOptions.Text          = strings.GetString("res_ReminderOptions");
            label_ReminderOptions.AccessibleName = strings.GetString("res_ReminderOptions");

            radioButton_Tomorrow.Text           = strings.GetString("res_Tomorrow_hk");
            radioButton_Tomorrow.AccessibleName = strings.GetString("res_Tomorrow");
            
            radioButton_Week.Text               = strings.GetString("res_InOneWeek_hk");
            radioButton_Week.AccessibleName     = strings.GetString("res_InOneWeek");
            
            radioButton_DontRemind.Text         = strings.GetString("res_DontRemind_hk");
            radioButton_DontRemind.AccessibleName= strings.GetString("res_DontRemind");

            label_ToRunLater.Text = strings.GetString("res_ToRunLater");
            label_Step1.Text      = strings.GetString("res_Step1");
            label_Step2.Text      = strings.GetString("res_Step2");
            label_Step3.Text      = strings.GetString("res_Step3");

            button_OK.Text          = strings.GetString("res_OK_hk");
            button_OK.AccessibleName= strings.GetString("res_OK");
	    }

        
        // Public property for accessing _cancelSelection
        public CancelOptions cancelSelection
        {
            get{ return _cancelSelection;}
        }

        private void radioButton_Tomorrow_CheckedChanged(object sender, System.EventArgs e)
        {
            _cancelSelection = CancelOptions.day;
        }

        private void radioButton_Week_CheckedChanged(object sender, System.EventArgs e)
        {
            _cancelSelection = CancelOptions.week;
        }

        private void radioButton_DontRemind_CheckedChanged(object sender, System.EventArgs e)
        {
            _cancelSelection = CancelOptions.never;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogCancel));
            this.label_ToRunLater = new System.Windows.Forms.Label();
            this.radioButton_DontRemind = new System.Windows.Forms.RadioButton();
            this.radioButton_Week = new System.Windows.Forms.RadioButton();
            this.radioButton_Tomorrow = new System.Windows.Forms.RadioButton();
            this.pictureBox_HeaderImage = new System.Windows.Forms.PictureBox();
            this.panel_HeaderImage = new System.Windows.Forms.Panel();
            this.label_ReminderOptions = new System.Windows.Forms.Label();
            this.label_Step3 = new System.Windows.Forms.Label();
            this.panel_Buttons = new System.Windows.Forms.Panel();
            this.button_OK = new System.Windows.Forms.Button();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.panel_Text = new System.Windows.Forms.Panel();
            this.label_Step2 = new System.Windows.Forms.Label();
            this.label_Step1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_HeaderImage)).BeginInit();
            this.panel_HeaderImage.SuspendLayout();
            this.panel_Buttons.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.panel_Text.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_ToRunLater
            // 
            resources.ApplyResources(this.label_ToRunLater, "label_ToRunLater");
            this.label_ToRunLater.Name = "label_ToRunLater";
            // 
            // radioButton_DontRemind
            // 
            resources.ApplyResources(this.radioButton_DontRemind, "radioButton_DontRemind");
            this.radioButton_DontRemind.Name = "radioButton_DontRemind";
            this.radioButton_DontRemind.TabStop = true;
            this.radioButton_DontRemind.UseVisualStyleBackColor = true;
            this.radioButton_DontRemind.CheckedChanged += new System.EventHandler(this.radioButton_DontRemind_CheckedChanged);
            // 
            // radioButton_Week
            // 
            resources.ApplyResources(this.radioButton_Week, "radioButton_Week");
            this.radioButton_Week.Name = "radioButton_Week";
            this.radioButton_Week.TabStop = true;
            this.radioButton_Week.UseVisualStyleBackColor = true;
            this.radioButton_Week.CheckedChanged += new System.EventHandler(this.radioButton_Week_CheckedChanged);
            // 
            // radioButton_Tomorrow
            // 
            resources.ApplyResources(this.radioButton_Tomorrow, "radioButton_Tomorrow");
            this.radioButton_Tomorrow.Checked = true;
            this.radioButton_Tomorrow.Name = "radioButton_Tomorrow";
            this.radioButton_Tomorrow.TabStop = true;
            this.radioButton_Tomorrow.UseVisualStyleBackColor = true;
            this.radioButton_Tomorrow.CheckedChanged += new System.EventHandler(this.radioButton_Tomorrow_CheckedChanged);
            // 
            // pictureBox_HeaderImage
            // 
            resources.ApplyResources(this.pictureBox_HeaderImage, "pictureBox_HeaderImage");
            this.pictureBox_HeaderImage.Name = "pictureBox_HeaderImage";
            this.pictureBox_HeaderImage.TabStop = false;
            // 
            // panel_HeaderImage
            // 
            this.panel_HeaderImage.Controls.Add(this.pictureBox_HeaderImage);
            resources.ApplyResources(this.panel_HeaderImage, "panel_HeaderImage");
            this.panel_HeaderImage.Name = "panel_HeaderImage";
            // 
            // label_ReminderOptions
            // 
            resources.ApplyResources(this.label_ReminderOptions, "label_ReminderOptions");
            this.label_ReminderOptions.Name = "label_ReminderOptions";
            // 
            // label_Step3
            // 
            resources.ApplyResources(this.label_Step3, "label_Step3");
            this.label_Step3.Name = "label_Step3";
            // 
            // panel_Buttons
            // 
            this.panel_Buttons.Controls.Add(this.button_OK);
            resources.ApplyResources(this.panel_Buttons, "panel_Buttons");
            this.panel_Buttons.Name = "panel_Buttons";
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.panel_Buttons);
            this.mainPanel.Controls.Add(this.panel_Text);
            this.mainPanel.Controls.Add(this.panel_HeaderImage);
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.Name = "mainPanel";
            // 
            // panel_Text
            // 
            this.panel_Text.Controls.Add(this.label_Step3);
            this.panel_Text.Controls.Add(this.label_Step2);
            this.panel_Text.Controls.Add(this.label_Step1);
            this.panel_Text.Controls.Add(this.label_ToRunLater);
            this.panel_Text.Controls.Add(this.radioButton_DontRemind);
            this.panel_Text.Controls.Add(this.radioButton_Week);
            this.panel_Text.Controls.Add(this.radioButton_Tomorrow);
            this.panel_Text.Controls.Add(this.label_ReminderOptions);
            resources.ApplyResources(this.panel_Text, "panel_Text");
            this.panel_Text.Name = "panel_Text";
            // 
            // label_Step2
            // 
            resources.ApplyResources(this.label_Step2, "label_Step2");
            this.label_Step2.Name = "label_Step2";
            // 
            // label_Step1
            // 
            resources.ApplyResources(this.label_Step1, "label_Step1");
            this.label_Step1.Name = "label_Step1";
            // 
            // DialogCancel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogCancel";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_HeaderImage)).EndInit();
            this.panel_HeaderImage.ResumeLayout(false);
            this.panel_Buttons.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.panel_Text.ResumeLayout(false);
            this.panel_Text.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion // Windows Form Designer generated code
    }
}
