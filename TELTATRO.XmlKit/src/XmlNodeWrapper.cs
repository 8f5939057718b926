/*
 * Extension helpers for System.Xml nodes. All typed attribute reads go through GetAttributeString,
 * so a null node, a node with no attributes or a missing attribute yields the default. Numbers
 * parse with the invariant culture, and SetAttribute writes the matching text. Child lookups count
 * only element nodes, so whitespace and comments don't shift indexes, while descendant lookups use
 * XPath. XmlNodeCreator builds an element in a fresh document, and XmlDocumentWrapper loads, saves
 * and serializes whole documents.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
	/// <summary>
	/// Typed attribute reads and writes and child lookups on XML nodes. A missing or unreadable
	/// attribute reads as the default given.
	/// </summary>
	public static class XmlNodeWrapper
	{
		public static string GetAttributeString(this XmlNode node, string name)
		{
			return GetAttributeString(node, name, null);
		}

		public static string GetAttributeString(this XmlNode node, string name, string def)
		{
			// A null node or one with no Attributes collection, such as a text node, returns def.
			XmlAttribute a = node == null || node.Attributes == null ? null : node.Attributes[name];
			return a == null ? def : a.Value;
		}

		public static int GetAttributeInt(this XmlNode node, string name, int def)
		{
			int v;
			// For example, " -7 " reads as -7, while "4.2", an empty string or a missing attribute
			// gives def.
			return int.TryParse(GetAttributeString(node, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def;
		}

		public static double GetAttributeDouble(this XmlNode node, string name, double def)
		{
			double v;
			// Float style accepts a decimal point and an exponent but not group separators: "1e3"
			// gives 1000, "1,000" gives def.
			return double.TryParse(GetAttributeString(node, name), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def;
		}

		public static bool GetAttributeBool(this XmlNode node, string name, bool def)
		{
			bool v;
			// Accepts "true" and "false" in any letter case; "1" or "yes" gives def.
			return bool.TryParse(GetAttributeString(node, name), out v) ? v : def;
		}

		public static DateTime GetAttributeDateTime(this XmlNode node, string name)
		{
			return GetAttributeDateTime(node, name, DateTime.MinValue);
		}

		public static DateTime GetAttributeDateTime(this XmlNode node, string name, DateTime def)
		{
			return Value.GetDateTimeValue(GetAttributeString(node, name), def);
		}

		/// <summary>
		/// The attribute converted to the type; the text itself when the type is null or can't be
		/// made from text; the type's default (null for reference types) when it is missing.
		/// </summary>
		public static object GetAttributeOfType(Type type, XmlNode node, string name)
		{
			string s = GetAttributeString(node, name);
			if (type == null || type == typeof(string))
				return s;
			// underlying is non-null only for Nullable<T>. For int? a missing attribute gives
			// null; for int it gives 0 through Activator.CreateInstance.
			Type underlying = Nullable.GetUnderlyingType(type);
			if (s == null)
				return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
			// DateTime is handled before the TypeConverter so that it parses the same way as
			// GetAttributeDateTime, with MinValue as the default.
			if (underlying == typeof(DateTime) || type == typeof(DateTime))
				return Value.GetDateTimeValue(s, DateTime.MinValue);
			// Uses the converter of the underlying type, so "5" becomes an int for int?. A failed
			// conversion returns the raw string, so callers may get a string instead of the type
			// they asked for.
			TypeConverter converter = TypeDescriptor.GetConverter(underlying ?? type);
			if (!converter.CanConvertFrom(typeof(string)))
				return s;
			try { return converter.ConvertFromInvariantString(s); }
			catch (Exception) { return s; }
		}

		public static void SetAttribute(this XmlNode node, string name, object value)
		{
			// null writes an empty attribute; it does not remove one. bool writes lowercase "true"
			// or "false", which GetAttributeBool reads back, and numbers use the invariant
			// culture, so 1.5 becomes "1.5". The cast throws for nodes that are not elements.
			string s;
			if (value == null)
				s = "";
			else if (value is DateTime)
				s = Value.GetStringValue((DateTime)value);
			else if (value is bool)
				s = (bool)value ? "true" : "false";
			else
				s = Convert.ToString(value, CultureInfo.InvariantCulture);
			((XmlElement)node).SetAttribute(name, s);
		}

		public static XmlNode LookupChild(this XmlNode node, string name)
		{
			// Searches only direct children, with an exact name match, and returns the first one
			// or null.
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element && child.Name == name)
					return child;
			}
			return null;
		}

		public static XmlNode LookupChildWithAttribute(this XmlNode node, string name, string attribute, string value)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				// A name of "*" matches any element. A missing attribute matches only when value
				// is null.
				if (child.NodeType == XmlNodeType.Element && (name == "*" || child.Name == name) && GetAttributeString(child, attribute) == value)
					return child;
			}
			return null;
		}

		public static XmlNode LookupDecendant(this XmlNode node, string name)
		{
			XmlNodeList list = LookupDecendants(node, name);
			return list.Count > 0 ? list[0] : null;
		}

		public static XmlNodeList LookupDecendants(this XmlNode node, string name)
		{
			// ".//" searches every level below the node, in document order; LookupDecendant takes
			// the first match.
			return node.SelectNodes(".//" + name);
		}

		public static XmlNodeList LookupDescendantsWithAttribute(this XmlNode node, string name, string attribute, string value)
		{
			return node.SelectNodes(".//" + name + "[@" + attribute + "=" + XPathLiteral(value) + "]");
		}

		/// <summary>
		/// XPath 1.0 string literals have no escapes, so the quote that does not occur in the value
		/// is used. When a value holds both, it is split around its apostrophes: a'b"c becomes
		/// concat('a',"'",'b"c').
		/// </summary>
		static string XPathLiteral(string value)
		{
			if (value.IndexOf('\'') < 0)
				return "'" + value + "'";
			if (value.IndexOf('"') < 0)
				return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		public static XmlNode AddChild(this XmlNode parent, string name)
		{
			return AddChild(parent, name, false, null);
		}

		/// <summary>
		/// Adds a new element: first among the children when atFront is set, else before the given
		/// child when there is one, else last.
		/// </summary>
		public static XmlNode AddChild(this XmlNode parent, string name, bool atFront, XmlNode before)
		{
			// A document has no OwnerDocument, so a document parent supplies itself.
			XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
			XmlNode child = doc.CreateElement(name);
			// atFront takes precedence over before. before must be a child of parent, or
			// InsertBefore throws.
			if (atFront)
				return parent.PrependChild(child);
			if (before != null)
				return parent.InsertBefore(child, before);
			return parent.AppendChild(child);
		}

		public static XmlNode AcquireChild(this XmlNode parent, string name)
		{
			// Find or create: when several children share the name, the first is reused.
			return LookupChild(parent, name) ?? AddChild(parent, name);
		}

		/// <summary>
		/// Index 0 is the first element child. A negative index or one past the last element
		/// returns null.
		/// </summary>
		public static XmlNode GetNonWhiteChildAt(this XmlNode parent, int index)
		{
			if (parent == null)
				return null;
			foreach (XmlNode child in parent.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element && index-- == 0)
					return child;
			}
			return null;
		}

		/// <summary>
		/// Counts only the element siblings before the node, matching GetNonWhiteChildAt, so
		/// GetNonWhiteChildAt(parent, GetChildIndex(n)) gives back an element n.
		/// </summary>
		public static int GetChildIndex(this XmlNode node)
		{
			int i = 0;
			foreach (XmlNode child in node.ParentNode.ChildNodes)
			{
				if (child == node)
					return i;
				if (child.NodeType == XmlNodeType.Element)
					i++;
			}
			return -1;
		}

		/// <summary>
		/// With three element children, index 1 inserts before the second one, and index 3 or more
		/// appends.
		/// </summary>
		public static void InsertChildAt(this XmlNode parent, int index, XmlNode child)
		{
			XmlNode at = GetNonWhiteChildAt(parent, index);
			if (at == null)
				parent.AppendChild(child);
			else
				parent.InsertBefore(child, at);
		}

		/// <summary>
		/// The element reached by the path's names, one child a step; null when a step is missing.
		/// </summary>
		public static XmlNode LookupSimplePath(this XmlNode node, PropertyPath path)
		{
			// Stops at the first missing step and returns null.
			for (int i = 0; node != null && i < path.Count; i++)
				node = LookupChild(node, path.TryGetAt(i));
			return node;
		}

		/// <summary>
		/// As LookupSimplePath, creating the missing steps.
		/// </summary>
		public static XmlNode CreateSimplePath(this XmlNode node, PropertyPath path)
		{
			// Existing steps are reused, so repeated calls return the same element.
			for (int i = 0; i < path.Count; i++)
				node = AcquireChild(node, path.TryGetAt(i));
			return node;
		}
	}

	/// <summary>
	/// Builds an element in a document of its own.
	/// </summary>
	public class XmlNodeCreator
	{
		readonly XmlElement mNode;

		public XmlNodeCreator(string name)
		{
			// The element becomes the document element of its own document, which gives
			// AppendInnerXml an owner document to make fragments in.
			XmlDocument doc = new XmlDocument();
			mNode = doc.CreateElement(name);
			doc.AppendChild(mNode);
		}

		public XmlNode Node => mNode;

		public void SetAttribute(string name, string value)
		{
			mNode.SetAttribute(name, value);
		}

		/// <summary>
		/// The text is parsed as a fragment, so it may hold several top-level nodes; malformed XML
		/// throws XmlException.
		/// </summary>
		public void AppendInnerXml(string xml)
		{
			XmlDocumentFragment f = mNode.OwnerDocument.CreateDocumentFragment();
			f.InnerXml = xml;
			mNode.AppendChild(f);
		}
	}

	public static class XmlDocumentWrapper
	{
		public static void Load(XmlDocument doc, IUrl url)
		{
			doc.Load(url.ToFileSystemPath());
		}

		public static void Save(XmlDocument doc, IUrl url)
		{
			doc.Save(url.ToFileSystemPath());
		}

		/// <summary>
		/// CloseOutput is false, so disposing the writer flushes it but leaves the stream open. The
		/// position is rewound to 0, and the caller owns and reads the stream from the start.
		/// </summary>
		public static System.IO.MemoryStream SaveToMemory(XmlDocument doc, System.Text.Encoding encoding)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = encoding, Indent = true, CloseOutput = false }))
				doc.Save(w);
			ms.Position = 0;
			return ms;
		}

		public static XmlElement CreateElement(XmlDocument doc, string name)
		{
			return doc.CreateElement(name);
		}
	}
}
