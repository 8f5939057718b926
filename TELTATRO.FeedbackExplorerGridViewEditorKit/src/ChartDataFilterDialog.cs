/*
 * Asks how many top items to show. The designer part places a numeric field between the "Show top"
 * and "items" labels, above OK and Cancel. This part exposes the field as NumItems and sets a
 * localized title and first label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TELTATRO.AppKit;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
    public partial class ChartDataFilterDialog : Dialog
    {
        /// <summary>
        /// The getter truncates the control's decimal Value to int. The setter throws if the value
        /// is outside Minimum and Maximum, which the designer leaves at 0 and 100.
        /// </summary>
        public int NumItems
        { 
            get { return (int)mNumItemsControl.Value; } 
            set { mNumItemsControl.Value = value; }
        }

		public ChartDataFilterDialog()
		{
            InitializeComponent();
            HelpSystemCSHID = "CSHIDXXX";
		}

        public override void InitLocalizedStrings()
        {
            base.InitLocalizedStrings();
            
            label1.Text = S.Get(4, "Show top");
            this.Text = S.Get(6, "Custom Data Filter");

        }
        
        protected override void OnDialogInit(EventArgs e)
        {
            base.OnDialogInit(e);
        }

        protected override bool OnControlClicked(Control c)
        {
            return base.OnControlClicked(c);
        }

        protected override void OnDialogVisible(EventArgs e)
        {
            base.OnDialogVisible(e);
        }

        protected override void OnValidateInput(CancelEventArgs e)
        {
            base.OnValidateInput(e);
        }

        protected override void OnUpdateUI(Control c)
        {
            base.OnUpdateUI(c);
        }
    }
}
