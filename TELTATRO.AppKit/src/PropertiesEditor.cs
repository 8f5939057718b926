using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.AppKit
{
	/// <summary>
	/// A property bag that reads each value from its holder when first asked, and keeps the
	/// values set on it as changes (the only entries it holds) until Accept writes them back.
	/// </summary>
	public class LazyPropertyBag : PropertyBag
	{
		readonly IPropertyHolder mOwner;
		readonly Dictionary<string, object> mRead = new Dictionary<string, object>();

		public LazyPropertyBag(IPropertyHolder owner)
			: this(owner, DialogPropertyPath.Delimiter)
		{
		}

		public LazyPropertyBag(IPropertyHolder owner, char delimiter)
			: base(delimiter)
		{
			mOwner = owner;
		}

		public bool HasChanges
		{
			get { return Count > 0; }
		}

		public override object this[string key]
		{
			get
			{
				object v;
				if (TryGetValue(key, out v))
					return v;
				return ReadThrough(key);
			}
			set
			{
				if (SameValue(ReadThrough(key), value))
					Remove(key);
				else
					base[key] = value;
			}
		}

		object ReadThrough(string key)
		{
			object v;
			if (!mRead.TryGetValue(key, out v))
				mRead[key] = v = mOwner == null ? null : mOwner.TryGetProperty(new PropertyPath(key), null);
			return v;
		}

		/// <summary>
		/// Writes the changed values to the holder.
		/// </summary>
		public void Accept()
		{
			foreach (KeyValuePair<string, object> pair in new List<KeyValuePair<string, object>>(this))
			{
				mOwner.SetProperty(new PropertyPath(pair.Key), pair.Value);
				mRead[pair.Key] = pair.Value;
			}
			Clear();
		}

		/// <summary>
		/// Values are compared as stored text; a missing value equals "" and false.
		/// </summary>
		static bool SameValue(object a, object b)
		{
			string x = ToText(a), y = ToText(b);
			if (a == null)
				return y == "" || y == "false";
			return x == y;
		}

		static string ToText(object v)
		{
			if (v == null)
				return "";
			if (v is bool)
				return (bool)v ? "true" : "false";
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// The pages of a properties dialog, one tab each.
	/// </summary>
	public class TabSheet : TabControl
	{
		readonly List<KeyValuePair<string, Dialog>> mPages = new List<KeyValuePair<string, Dialog>>();

		public List<Dialog> Pages
		{
			get { return mPages.ConvertAll(p => p.Value); }
		}

		internal void AddPage(Dialog page, string key)
		{
			page.InitAsPage();
			page.AssureLocalizedStrings();
			TabPage tab = new TabPage(string.IsNullOrEmpty(page.Text) ? key : page.Text);
			tab.Controls.Add(page);
			TabPages.Add(tab);
			mPages.Add(new KeyValuePair<string, Dialog>(key, page));
		}

		public Dialog FindPage(string key)
		{
			foreach (KeyValuePair<string, Dialog> pair in mPages)
			{
				if (pair.Key == key)
					return pair.Value;
			}
			return null;
		}

		public void SelectPage(string key)
		{
			Dialog page = FindPage(key);
			if (page != null && page.Parent is TabPage)
				SelectedTab = (TabPage)page.Parent;
		}

		public Dialog SelectedPage
		{
			get
			{
				// Mono raises SelectedIndexChanged while TabPages.Add has not yet stored the tab.
				int i = SelectedIndex;
				if (i < 0 || i >= TabPages.Count || TabPages[i].Controls.Count == 0)
					return null;
				return TabPages[i].Controls[0] as Dialog;
			}
		}

		public void RemovePages(List<Dialog> pages)
		{
			foreach (Dialog page in pages)
			{
				mPages.RemoveAll(p => p.Value == page);
				TabPage tab = page.Parent as TabPage;
				if (tab != null)
				{
					tab.Controls.Remove(page);
					TabPages.Remove(tab);
					tab.Dispose();
				}
			}
		}
	}

	/// <summary>
	/// A dialog of pages by key. Run alone it has OK and Cancel; embedded in an editor it shows
	/// the pages only.
	/// </summary>
	public class PropertiesDialog : Dialog
	{
		readonly TabSheet mTabSheet = new TabSheet();
		readonly Panel mButtons = new Panel();
		readonly Button mOK = new Button();
		readonly Button mCancel = new Button();

		public PropertiesDialog()
		{
			ClientSize = new Size(520, 440);
			mTabSheet.Dock = DockStyle.Fill;
			mButtons.Dock = DockStyle.Bottom;
			mButtons.Size = new Size(ClientSize.Width, 40);
			mOK.Name = "mOK";
			mCancel.Name = "mCancel";
			mOK.SetBounds(348, 8, 75, 25);
			mCancel.SetBounds(432, 8, 75, 25);
			mOK.Anchor = mCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			mButtons.Controls.AddRange(new Control[] { mOK, mCancel });
			Controls.Add(mTabSheet);
			Controls.Add(mButtons);
			AcceptButton = mOK;
			CancelButton = mCancel;
			mTabSheet.SelectedIndexChanged += delegate
			{
				if (mTabSheet.SelectedPage != null)
					mTabSheet.SelectedPage.ActivatePage();
			};
		}

		public TabSheet TabSheet
		{
			get { return mTabSheet; }
		}

		/// <summary>
		/// Raised after the pages were loaded from a new bag.
		/// </summary>
		internal event EventHandler Reloaded;

		public override void InitLocalizedStrings()
		{
			base.InitLocalizedStrings();
			mOK.Text = SharedStrings.DialogOK;
			mCancel.Text = SharedStrings.DialogCancel;
		}

		public void AddPage(Dialog page, string key)
		{
			mTabSheet.AddPage(page, key);
		}

		public void AddPage(Dialog page)
		{
			AddPage(page, string.IsNullOrEmpty(page.Name) ? page.GetType().Name : page.Name);
		}

		public object FindPage(string key)
		{
			return mTabSheet.FindPage(key);
		}

		public void SelectPage(string key)
		{
			mTabSheet.SelectPage(key);
		}

		/// <summary>
		/// Embeds the dialog in an editor: no buttons, the editor saves the values.
		/// </summary>
		internal void InitAsEditorBody()
		{
			InitAsPage();
			mButtons.Visible = false;
		}

		/// <summary>
		/// Inits every page again with the bag's values.
		/// </summary>
		public void ReloadFromPropertyBag(PropertyBag bag)
		{
			PropertyBag = bag;
			foreach (Dialog page in mTabSheet.Pages)
				page.Reinit();
			if (Reloaded != null)
				Reloaded(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// An editor that shows its XML document as property pages. Bound controls read and write
	/// the document through the paths "attribute/steps.../Name" (an attribute of the element the
	/// steps lead to from the root) and "outerXml/steps..." (the element itself). Edits mark the
	/// editor modified and go into the document when it is saved.
	/// </summary>
	public class PropertiesEditor : Editor
	{
		protected XmlDocument mDocument;
		readonly PropertiesDialog mPropertiesDialog = new PropertiesDialog();

		public PropertiesEditor()
		{
			mPropertiesDialog.InitAsEditorBody();
			mPropertiesDialog.ContentChanged += delegate { Modified++; };
			mPropertiesDialog.Reloaded += delegate { Modified = 0; };
		}

		public XmlDocument Document
		{
			get { return mDocument; }
			set { mDocument = value; }
		}

		public XmlElement RootElement
		{
			get { return mDocument == null ? null : mDocument.DocumentElement; }
		}

		public PropertiesDialog PropertiesDialog
		{
			get { return mPropertiesDialog; }
		}

		/// <summary>
		/// The key of the page shown first.
		/// </summary>
		public string StartupPage { get; set; }

		public override void Init()
		{
			base.Init();
			if (mPropertiesDialog.Parent != null)
				return;
			EditorBody.Controls.Add(mPropertiesDialog);
			LoadPropertyPages();
			if (StartupPage != null)
				mPropertiesDialog.SelectPage(StartupPage);
		}

		protected virtual void LoadPropertyPages()
		{
		}

		public override IResponder GetFirstResponder()
		{
			return mPropertiesDialog.TabSheet.SelectedPage;
		}

		protected override void OnOpened()
		{
			base.OnOpened();
			mPropertiesDialog.ReloadFromPropertyBag(new LazyPropertyBag(this, DialogPropertyPath.Delimiter));
		}

		/// <summary>
		/// Before a save the pages' values go into the document.
		/// </summary>
		protected override bool ValidateInput()
		{
			if (!base.ValidateInput())
				return false;
			return mPropertiesDialog.PropertyBag == null || mPropertiesDialog.AcceptAll();
		}

		public override object TryGetProperty(PropertyPath path, object defValue)
		{
			string kind = path.TryGetAt(0);
			if ((kind == "attribute" || kind == "outerXml") && RootElement != null)
			{
				if (kind == "outerXml")
				{
					XmlNode node = XmlNodeWrapper.LookupSimplePath(RootElement, path.Subpath(1, path.Count - 1));
					return node == null ? defValue : node.OuterXml;
				}
				XmlNode source = XmlNodeWrapper.LookupSimplePath(RootElement, path.Subpath(1, path.Count - 2));
				string value = source == null ? null : XmlNodeWrapper.GetAttributeString(source, path.Last, null);
				return value ?? defValue;
			}
			return base.TryGetProperty(path, defValue);
		}

		public override void SetProperty(PropertyPath path, object value)
		{
			string kind = path.TryGetAt(0);
			if ((kind == "attribute" || kind == "outerXml") && RootElement != null)
			{
				if (kind == "outerXml")
					SetOuterXml(path.Subpath(1, path.Count - 1), value as string);
				else
				{
					XmlNode source = XmlNodeWrapper.CreateSimplePath(RootElement, path.Subpath(1, path.Count - 2));
					if (value == null)
						((XmlElement)source).RemoveAttribute(path.Last);
					else
						XmlNodeWrapper.SetAttribute(source, path.Last, value);
				}
				return;
			}
			base.SetProperty(path, value);
		}

		/// <summary>
		/// Replaces the element at the path with the XML given (null removes it).
		/// </summary>
		void SetOuterXml(PropertyPath path, string xml)
		{
			XmlNode old = XmlNodeWrapper.LookupSimplePath(RootElement, path);
			XmlNode node = null;
			if (!string.IsNullOrEmpty(xml))
			{
				XmlDocumentFragment fragment = mDocument.CreateDocumentFragment();
				fragment.InnerXml = xml;
				node = fragment.FirstChild;
			}
			if (old != null && node != null)
				old.ParentNode.ReplaceChild(node, old);
			else if (old != null)
				old.ParentNode.RemoveChild(old);
			else if (node != null)
				XmlNodeWrapper.CreateSimplePath(RootElement, path.Subpath(0, path.Count - 1)).AppendChild(node);
		}
	}
}
