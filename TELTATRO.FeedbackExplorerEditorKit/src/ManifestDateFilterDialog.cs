/*
 * Edits the date-filter settings stored in four cells of a caller-supplied grid row: enabled flag,
 * filter type, start date and day count. The caller sets SelectedRow before the dialog opens.
 * OnDialogInit parses the cells into the controls, OnAcceptInput writes them back, and OnUpdateUI
 * enables only the inputs that belong to the chosen filter type. A disabled filter is stored as
 * four null cells rather than as false.
 */
using TELTATRO.AppKit;
using TELTATRO.LiveHelpCommonKit;
using System;
using System.Windows.Forms;

namespace TELTATRO.FeedbackExplorerEditorKit
{
	public class ManifestDateFilterDialog : Dialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;		
		
		public ManifestDateFilterDialog()
		{
			InitializeComponent();
			this.HelpSystemCSHID = "Date_Filter_Dialog_Manifest";
			// Range is the default choice. It stays selected when the stored type is missing or is
			// None.
			mRange.Checked = true;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.mRange = new System.Windows.Forms.RadioButton();
			this.mPreset = new System.Windows.Forms.RadioButton();
			this.mFromDateTime = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.mEnabled = new System.Windows.Forms.CheckBox();
			this.mCancel = new System.Windows.Forms.Button();
			this.mOK = new System.Windows.Forms.Button();
			this.mFromDays = new System.Windows.Forms.NumericUpDown();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mFromDays)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.mFromDays);
			this.groupBox1.Controls.Add(this.mRange);
			this.groupBox1.Controls.Add(this.mPreset);
			this.groupBox1.Controls.Add(this.mFromDateTime);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(12, 35);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(12);
			this.groupBox1.Size = new System.Drawing.Size(354, 151);
			this.groupBox1.TabIndex = 103;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Filter Settings";
			// 
			// mRange
			// 
			this.mRange.AutoSize = true;
			this.mRange.Location = new System.Drawing.Point(15, 28);
			this.mRange.Name = "mRange";
			this.mRange.Size = new System.Drawing.Size(60, 17);
			this.mRange.TabIndex = 0;
			this.mRange.TabStop = true;
			this.mRange.Text = "Range:";
			this.mRange.UseVisualStyleBackColor = true;
			// 
			// mPreset
			// 
			this.mPreset.AutoSize = true;
			this.mPreset.Location = new System.Drawing.Point(15, 90);
			this.mPreset.Name = "mPreset";
			this.mPreset.Size = new System.Drawing.Size(92, 17);
			this.mPreset.TabIndex = 5;
			this.mPreset.TabStop = true;
			this.mPreset.Text = "Period of days";
			this.mPreset.UseVisualStyleBackColor = true;
			// 
			// mFromDateTime
			// 
			this.mFromDateTime.CustomFormat = "MMMM dd, yyyy";
			this.mFromDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.mFromDateTime.Location = new System.Drawing.Point(106, 51);
			this.mFromDateTime.Name = "mFromDateTime";
			this.mFromDateTime.Size = new System.Drawing.Size(225, 20);
			this.mFromDateTime.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(49, 57);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "From:";
			// 
			// mEnabled
			// 
			this.mEnabled.AutoSize = true;
			this.mEnabled.Location = new System.Drawing.Point(12, 12);
			this.mEnabled.Name = "mEnabled";
			this.mEnabled.Size = new System.Drawing.Size(81, 17);
			this.mEnabled.TabIndex = 102;
			this.mEnabled.Text = "Enable filter";
			this.mEnabled.UseVisualStyleBackColor = true;
			// 
			// mCancel
			// 
			this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mCancel.AutoEllipsis = true;
			this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancel.Location = new System.Drawing.Point(291, 200);
			this.mCancel.Name = "mCancel";
			this.mCancel.Size = new System.Drawing.Size(75, 23);
			this.mCancel.TabIndex = 105;
			this.mCancel.Text = "Cancel";
			// 
			// mOK
			// 
			this.mOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mOK.AutoEllipsis = true;
			this.mOK.Location = new System.Drawing.Point(210, 200);
			this.mOK.Name = "mOK";
			this.mOK.Size = new System.Drawing.Size(75, 23);
			this.mOK.TabIndex = 104;
			this.mOK.Text = "OK";
			// 
			// mFromDays
			// 
			this.mFromDays.Location = new System.Drawing.Point(106, 113);
			this.mFromDays.Name = "mFromDays";
			this.mFromDays.Size = new System.Drawing.Size(106, 20);
			this.mFromDays.TabIndex = 6;
			this.mFromDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// ManifestDateFilterDialog
			// 
			this.AcceptButton = this.mOK;
			this.CancelButton = this.mCancel;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(378, 235);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.mEnabled);
			this.Controls.Add(this.mCancel);
			this.Controls.Add(this.mOK);
			this.MinimumSize = new System.Drawing.Size(394, 271);
			this.Name = "ManifestDateFilterDialog";
			this.Text = "Date Filter";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mFromDays)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Row whose DateFilter* cells are read and written. When it is null, the dialog neither
		/// loads nor saves anything.
		/// </summary>
		public DataGridViewRow SelectedRow
		{
			get
			{
				return mSelectedRow;
			}
			set
			{
				mSelectedRow = value;
			}
		}

		#region Events
		protected override void OnAcceptInput(EventArgs e)
		{
			base.OnAcceptInput(e);

			if (mSelectedRow != null)
			{
				// Unchecking the filter erases every setting, so a later reopen shows defaults
				// instead of the old range or day count.
				if (!mEnabled.Checked)
				{
					mSelectedRow.Cells["DateFilterEnabled"].Value = null;
					mSelectedRow.Cells["DateFilterType"].Value = null;
					mSelectedRow.Cells["DateFilterFromTime"].Value = null;
					mSelectedRow.Cells["DateFilterFromDays"].Value = null;
					return;
				}
				mSelectedRow.Cells["DateFilterEnabled"].Value = mEnabled.Checked;

				if (mRange.Checked)
				{
					// The type is stored as the enum's int value. Only the field belonging to the
					// chosen type keeps a value; the other is nulled.
					mSelectedRow.Cells["DateFilterType"].Value = (int)ManifestDateFilterType.Range;
					mSelectedRow.Cells["DateFilterFromTime"].Value = mFromDateTime.Value;
					mSelectedRow.Cells["DateFilterFromDays"].Value = null;
				}
				else if (mPreset.Checked)
				{

					mSelectedRow.Cells["DateFilterType"].Value = (int)ManifestDateFilterType.Preset;
					mSelectedRow.Cells["DateFilterFromTime"].Value = null;
					// Stores the NumericUpDown value, which is a decimal.
					mSelectedRow.Cells["DateFilterFromDays"].Value = mFromDays.Value;
				}
				else
				{
					mSelectedRow.Cells["DateFilterType"].Value = (int)ManifestDateFilterType.None;
					mSelectedRow.Cells["DateFilterFromTime"].Value = null;
					mSelectedRow.Cells["DateFilterFromDays"].Value = null;
				}
			}
		}

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);

			// Nothing is loaded in PreviewMode. Each cell is read through its string form, so a
			// bool, an int, a whole decimal such as 7 or a string all parse, and a null cell
			// leaves its control at its default.
			if (!PreviewMode && mSelectedRow != null)
			{
                object enabled = mSelectedRow.Cells["DateFilterEnabled"].Value;
				object filterType = mSelectedRow.Cells["DateFilterType"].Value;
				object fromTime = mSelectedRow.Cells["DateFilterFromTime"].Value;
				object fromDays = mSelectedRow.Cells["DateFilterFromDays"].Value;

				bool enabledValue = false;
                ManifestDateFilterType filterTypeValue = ManifestDateFilterType.None;
				DateTime fromTimeValue = DateTime.MinValue;
				int fromDaysValue = 0;

				if (enabled != null)
				{
					enabledValue = bool.Parse(enabled.ToString());
					mEnabled.Checked = enabledValue;
				}

				if (filterType != null)
				{
                    filterTypeValue = (ManifestDateFilterType)(int.Parse(filterType.ToString()));
					if (filterTypeValue == ManifestDateFilterType.Preset)
					{
						mPreset.Checked = true;
					}
					else if (filterTypeValue == ManifestDateFilterType.Range)
					{
						mRange.Checked = true;
					}
				}

				if (fromTime != null)
				{
					// DateTime.Parse uses the current culture, so the stored date round-trips
					// through ToString only under that same culture.
					fromTimeValue = DateTime.Parse(fromTime.ToString());
					mFromDateTime.Value = fromTimeValue;
				}

				if (fromDays != null)
				{
					fromDaysValue = int.Parse(fromDays.ToString());
					// mFromDays keeps the NumericUpDown defaults of 0 to 100, so a stored count
					// outside that range makes this assignment throw.
					mFromDays.Value = fromDaysValue;
				}
			}
		}

		/// <summary>
		/// Unchecking Enable filter disables the whole group. Inside the group, only the input that
		/// matches the selected radio button stays enabled.
		/// </summary>
		protected override void OnUpdateUI(Control c)
		{
			groupBox1.Enabled = mEnabled.Checked;
			label1.Enabled = mRange.Checked;
			mFromDateTime.Enabled = mRange.Checked;
			mFromDays.Enabled = mPreset.Checked;
			
			base.OnUpdateUI(c);
		}
		#endregion

		private DataGridViewRow mSelectedRow;
		private GroupBox groupBox1;
		private RadioButton mRange;
		private RadioButton mPreset;
		private DateTimePicker mFromDateTime;
		private Label label1;
		private CheckBox mEnabled;
		private Button mCancel;
		private Button mOK;
		private NumericUpDown mFromDays;
	}
}
