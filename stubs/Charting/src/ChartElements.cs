// Stand-in for the chart control (System.Windows.Forms.DataVisualization) that Mono leaves unimplemented.
// Its elements and collections only keep what the code sets.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// Base of the named chart elements.
	/// </summary>
	public abstract class ChartNamedElement : IDisposable
	{
		public string Name { get; set; }

		/// <summary>
		/// Disposing does nothing in this stub, whereas the library's chart elements release the
		/// resources they hold.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class ChartArea : ChartNamedElement
	{
		private Axis mAxisX = new Axis();
		private Axis mAxisY = new Axis();
		private ChartArea3DStyle mArea3DStyle = new ChartArea3DStyle();

		public Axis AxisX { get { return mAxisX; } }
		public Axis AxisY { get { return mAxisY; } }
		public Color BackColor { get; set; }
		public ChartArea3DStyle Area3DStyle { get { return mArea3DStyle; } }
	}

	public class ChartArea3DStyle
	{
		public bool Enable3D { get; set; }
	}

	public class Axis
	{
		public string Title { get; set; }
		public Font TitleFont { get; set; }
		public double Interval { get; set; }
		public double Minimum { get; set; } = double.NaN;
		public double Maximum { get; set; } = double.NaN;
	}

	public class Title : ChartNamedElement
	{
		public string Text { get; set; } = "";
		public Font Font { get; set; } = Control.DefaultFont;
		public TextStyle TextStyle { get; set; }
		public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
		public Docking Docking { get; set; }
	}

	public class Series : ChartNamedElement
	{
		private Dictionary<string, string> mCustomProperties = new Dictionary<string, string>();
		private DataPointCollection mPoints = new DataPointCollection();

		public string XValueMember { get; set; }
		public string YValueMembers { get; set; }
		public Font Font { get; set; } = Control.DefaultFont;
		public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
		public string Label { get; set; }
		public bool IsValueShownAsLabel { get; set; }
		public DataPointCollection Points { get { return mPoints; } }

		public void SetCustomProperty(string name, string propertyValue)
		{
			// The value is only kept in a dictionary that nothing reads, so it never changes how
			// the series is drawn, unlike the library, where custom properties steer the drawing
			// of the series.
			mCustomProperties[name] = propertyValue;
		}
	}

	public class DataPoint
	{
		public string LegendText { get; set; }
		public Color Color { get; set; }
	}

	public class Legend : ChartNamedElement
	{
		public int ShadowOffset { get; set; }
	}

	public class ChartAreaCollection : Collection<ChartArea>
	{
	}

	public class DataPointCollection : Collection<DataPoint>
	{
	}

	public class SeriesCollection : Collection<Series>
	{
	}

	public class LegendCollection : Collection<Legend>
	{
	}

	public class TitleCollection : Collection<Title>
	{
		/// <summary>
		/// As the real collection does, the string is the new title's Name, not its Text.
		/// </summary>
		public Title Add(string name)
		{
			Title title = new Title();
			title.Name = name;
			Add(title);
			return title;
		}
	}
}
