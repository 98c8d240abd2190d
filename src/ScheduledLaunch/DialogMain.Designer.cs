using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ScheduledLaunch
{
	/// <summary>
	/// Summary description for Dialog_Main.
	/// </summary>
	public class DialogMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Panel panel_HeaderImage;
		private System.Windows.Forms.PictureBox pictureBox_HeaderImage;
		private System.Windows.Forms.Panel panel_Buttons;
		private System.Windows.Forms.Panel panel_Text;
		private System.Windows.Forms.Label label_ProgramDescription;
		private System.Windows.Forms.Label label_ProgramQuestion;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Button button_OK;

		public DialogMain(string resources)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			WriteStrings(resources);
		}

		private void WriteStrings(string resources)
		{
			Com.HP.App.HPToolkit.StringFactory strings = new Com.HP.App.HPToolkit.StringFactory(resources, Application.StartupPath);

			this.Text      = strings.GetString("res_DialogTitle");
			this.AccessibleName = strings.GetString("res_DialogTitle");

			label_ProgramQuestion.Text = strings.GetString("res_ProgramQuestion");
            label_ProgramQuestion.AccessibleName = strings.GetString("res_ProgramQuestion");

			label_ProgramDescription.Text = strings.GetString("res_ProgramDescription");
			label_ProgramDescription.AccessibleName = strings.GetString("res_ProgramDescription");

			button_OK.Text          = strings.GetString("res_OK_hk");
			button_OK.AccessibleName= strings.GetString("res_OK");

			button_Cancel.Text          = strings.GetString("res_Cancel_hk");
			button_Cancel.AccessibleName= strings.GetString("res_Cancel");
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogMain));
            this.mainPanel = new System.Windows.Forms.Panel();
            this.panel_Buttons = new System.Windows.Forms.Panel();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.panel_Text = new System.Windows.Forms.Panel();
            this.label_ProgramDescription = new System.Windows.Forms.Label();
            this.label_ProgramQuestion = new System.Windows.Forms.Label();
            this.panel_HeaderImage = new System.Windows.Forms.Panel();
            this.pictureBox_HeaderImage = new System.Windows.Forms.PictureBox();
            this.mainPanel.SuspendLayout();
            this.panel_Buttons.SuspendLayout();
            this.panel_Text.SuspendLayout();
            this.panel_HeaderImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_HeaderImage)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.panel_Buttons);
            this.mainPanel.Controls.Add(this.panel_Text);
            this.mainPanel.Controls.Add(this.panel_HeaderImage);
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.Name = "mainPanel";
            // 
            // panel_Buttons
            // 
            this.panel_Buttons.Controls.Add(this.button_Cancel);
            this.panel_Buttons.Controls.Add(this.button_OK);
            resources.ApplyResources(this.panel_Buttons, "panel_Buttons");
            this.panel_Buttons.Name = "panel_Buttons";
            // 
            // button_Cancel
            // 
            this.button_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_OK
            // 
            this.button_OK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // panel_Text
            // 
            this.panel_Text.Controls.Add(this.label_ProgramDescription);
            this.panel_Text.Controls.Add(this.label_ProgramQuestion);
            resources.ApplyResources(this.panel_Text, "panel_Text");
            this.panel_Text.Name = "panel_Text";
            // 
            // label_ProgramDescription
            // 
            this.label_ProgramDescription.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            resources.ApplyResources(this.label_ProgramDescription, "label_ProgramDescription");
            this.label_ProgramDescription.Name = "label_ProgramDescription";
            // 
            // label_ProgramQuestion
            // 
            this.label_ProgramQuestion.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            resources.ApplyResources(this.label_ProgramQuestion, "label_ProgramQuestion");
            this.label_ProgramQuestion.Name = "label_ProgramQuestion";
            // 
            // panel_HeaderImage
            // 
            this.panel_HeaderImage.Controls.Add(this.pictureBox_HeaderImage);
            resources.ApplyResources(this.panel_HeaderImage, "panel_HeaderImage");
            this.panel_HeaderImage.Name = "panel_HeaderImage";
            // 
            // pictureBox_HeaderImage
            // 
            this.pictureBox_HeaderImage.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.pictureBox_HeaderImage, "pictureBox_HeaderImage");
            this.pictureBox_HeaderImage.Name = "pictureBox_HeaderImage";
            this.pictureBox_HeaderImage.TabStop = false;
            // 
            // DialogMain
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogMain";
            this.mainPanel.ResumeLayout(false);
            this.panel_Buttons.ResumeLayout(false);
            this.panel_Text.ResumeLayout(false);
            this.panel_HeaderImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_HeaderImage)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion // Windows Form Designer generated code
	}
}
