using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TELTATRO.AppKit;

namespace TELTATRO.CommonDialogsKit
{
	/// <summary>
	/// Page that sets the language of an XML document: the xml:lang attribute of its root
	/// element. The combo box offers the culture names and takes any typed name.
	/// </summary>
	public class CommonXmlLanguageDialogPage : Dialog
	{
		private Label mLabel;
		private ComboBox mLanguage;

		public CommonXmlLanguageDialogPage()
		{
			mLabel = new Label();
			mLabel.AutoSize = true;
			mLabel.Location = new Point(12, 15);
			mLanguage = new ComboBox();
			// Binds to "attribute/xml:lang" of the document's root element.
			mLanguage.Name = "sync_attribute_xml:lang";
			mLanguage.DropDownStyle = ComboBoxStyle.DropDown;
			mLanguage.Location = new Point(100, 12);
			mLanguage.Width = 200;
			Controls.Add(mLabel);
			Controls.Add(mLanguage);
			Text = "Language";
		}

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			Text = S.Get(60, "Language");
			mLabel.Text = S.Get(61, "Language:");
		}

		protected override void OnDialogInit(EventArgs e)
		{
			base.OnDialogInit(e);
			CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
			Array.Sort(cultures, (a, b) => string.CompareOrdinal(a.Name, b.Name));
			foreach (CultureInfo ci in cultures)
			{
				if (ci.Name.Length > 0)
					mLanguage.Items.Add(ci.Name);
			}
		}
	}
}
