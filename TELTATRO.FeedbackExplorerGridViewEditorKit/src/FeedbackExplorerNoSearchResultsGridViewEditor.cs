/*
 * Lists the search phrases that returned no results from the Feedback Server, with how often each
 * was searched. BeginLoadProject downloads these queries in the background, limited to zero-result
 * queries within the date filters, and LoadNode fills each row's SearchCount from its XML node.
 * When the view opens, the grid is sorted by that count, highest first. The reset command sends
 * the selected queries to the server through a worker run inside a progress dialog and then
 * reloads the whole list. LoadColumns builds the Query and SearchCount columns and reads the chart
 * column and legend from the registry.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.FeedbackExplorerMdiEditorApi;
using TELTATRO.GridViewEditorKit;
using TELTATRO.XmlKit;
using Client.Service.FeedbackExplorer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace TELTATRO.FeedbackExplorerGridViewEditorKit
{
    public class FeedbackExplorerNoSearchResultsGridViewEditor : FeedbackExplorerGridViewEditor
	{
		#region EditResetSearchCountsCommand

		/// <summary>
		/// Serves both the update pass (enabled state and tooltip) and the execution pass, and
		/// returns true in each, so OnCommand never falls through to the base handler for this
		/// command.
		/// </summary>
		private bool OnEditResetSearchCountsCommand( CommandContext cc )
		{
			if( cc.InUpdate )
			{
				cc.Enabled = ( mProject != null 
					&& GridView.SelectedRows.Count > 0 );

				// Servers reporting a version below 2 keep the command disabled even with rows
				// selected, and the tooltip gains a note saying the server does not support it.
				if( FeedbackExplorerFile.CurrentFile != null
					&& FeedbackExplorerFile.CurrentFile.ServerVersion < 2 )
				{
					cc.Enabled = false;
					cc.ToolTipText = cc.Command.ToolTipText + " "
						+ S.Get( "FeedbackExplorerGridViewEditor.NotSupportedByServer",
						"(not supported by current Feedback Server)" );
				}

				return true;
			}

			// If the user answers no, the command is marked aborted and no request is sent.
			if( !UA.ConfirmYesNo( S.Get( "NoSearchResultsEditor.ConfirmResetSearchCountsMessageBox",
				"Are you sure you want to permanently reset the search count data for the selected search queries?" ) ) )
			{
				cc.Aborted = true;
				return true;
			}

			// The two lists are kept index-aligned: resultCounts[i] is the result count of queries[i],
			// always zero in this view.
			List<string> queries = new List<string>();
			List<int> resultCounts = new List<int>();

			// Each selected row adds one query, taken from its Query cell.
			foreach( DataGridViewRow row in GridView.SelectedRows )
			{
				queries.Add( (string)row.Cells["Query"].Value );
				resultCounts.Add( 0 );				
			}

			// The worker and the dialog are both disposed when these blocks end, and the reload is
			// started only after dlg.Run has returned.
			using( ResetSearchCountsCustomBackgroundWorker bw
				= new ResetSearchCountsCustomBackgroundWorker(
				ExecContext, mProject.CreateServiceUrlSecure(), mProject.LiveHelpKey, queries, resultCounts ) )
			{
				using( ThreadProgressDialog dlg = new ThreadProgressDialog() )
				{
					dlg.InitLocalizedStrings();
					dlg.Text = S.Get( "MessageBox.CommunicatingWithFeedbackServer",
						"Communicating with the Feedback Server..." );
					dlg.BackgroundWorker = bw;
					dlg.Run( this );
				}

				// it is much easier to just reload the whole search queries than to
				// parse the corresponding server response and update just the modified rows
				BeginLoadProject();
				return true;
			}
		}
		#endregion

		#region Constructor and Initializers

		public FeedbackExplorerNoSearchResultsGridViewEditor()
		{
			HelpSystemCSHID = "Search_Phrases_With_No_Results_Window";
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		public override void Init()
		{
			base.Init();
		}

		protected override void InitInfoBar()
		{
			InfoBar.InfoText = S.Get( "NoSearchResultsEditor.InitInfoBar",
				"This view lists all search phrases that didn't produce any results." );
		}
		#endregion

		#region PropertiesDialog

		public override void SetupPropertiesDialog( PropertiesDialog dialog, Selection sel )
		{
			dialog.AddPage( new SearchPhraseDialogPage() );
            dialog.HelpSystemCSHID = "Properties_Dialog_Searches_Without_Results";
		}
		#endregion

		#region Load GridView

		protected override void LoadNode( XmlNode node, DataGridViewRow row )
		{
			base.LoadNode( node, row );

			// Only a column named SearchCount is filled here, so a grid without that column keeps
			// just the values set by the base loader.
			foreach( DataGridViewColumn col in row.DataGridView.Columns )
			{
				if( col.Name == "SearchCount" )
				{
					// A node without the attribute gets -1, which puts it below every real count
					// in the descending sort.
					row.Cells[col.Name].Value = XmlNodeWrapper.GetAttributeInt( node, "SearchCount", -1 );
				}
			}
		}

		protected override void SortOnOpened()
		{
			// Relies on LoadColumns having added a column named SearchCount.
			GridView.Sort( GridView.Columns["SearchCount"], ListSortDirection.Descending );
		}

		protected override void LoadColumns( GridViewPaneView view )
		{
			string defaultGraphColumn = string.Empty;
			string defaultGraphLegend = string.Empty;

			DataGridViewTextBoxColumn queryCol = new DataGridViewTextBoxColumn();
			queryCol.DefaultCellStyle = new DataGridViewCellStyle();
			queryCol.HeaderText = S.Get( "NoSearchResultsEditor.QueryColumn", "Search query" );
			queryCol.Name = "Query";
			queryCol.Resizable = DataGridViewTriState.True;
			queryCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			queryCol.ReadOnly = true;

			view.Columns.Add( queryCol );

			// this can never be charted since it has a non numeric value
            view.UnGraphableColumns.Add( queryCol.Name );
            // Query becomes the default legend and SearchCount the default chart column, but saved
            // registry values under ChartLegend and ChartColumn take precedence.
            defaultGraphLegend = queryCol.Name;

			DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
			col.DefaultCellStyle = new DataGridViewCellStyle();
			col.HeaderText = S.Get( "NoSearchResultsEditor.NbrSearchesColumn", "Number of searches" );
			col.Name = "SearchCount";
			col.Resizable = DataGridViewTriState.True;
			col.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			col.ReadOnly = true;
			col.ValueType = typeof( int );
			col.Width = 300;			
			view.Columns.Add( col );

            // Keeps the numeric count column out of the legend choices.
            view.NonLegendColumns.Add( col.Name );
			defaultGraphColumn = col.Name;

			LoadFillerColumn( view );

			ChartColumn = Registry.GetString( "ChartColumn",
				defaultGraphColumn );
			ChartLegend = Registry.GetString( "ChartLegend",
				defaultGraphLegend );

			view.GraphColumns = new StringList( ChartColumn );
			view.LegendColumns = new StringList( ChartLegend );
		}
		#endregion

		#region LoadProject

		public override void BeginLoadProject()
		{
			base.BeginLoadProject();

			// With no project, the grid is loaded empty and no server request is made.
			if( mProject == null )
			{
				LoadEmpty();
				return;
			}

			IUrl url = mProject.CreateServiceUrlSecure();
			// The 0 asks only for queries with zero results, and the two date filters bound the
			// period covered.
			GetSearchQueriesCustomBackgroundWorker bw
				= new GetSearchQueriesCustomBackgroundWorker(
					ExecContext, url, mProject.LiveHelpKey,
					0, // no results
					mFromDateTimeFilter,
					mToDateTimeFilter );

			BeginDownloadDocument( bw );
		}

		#endregion

		public override bool OnCommand( CommandContext cc )
		{
			// Only the reset command is handled here; every other command goes to the base editor.
			if( cc.Command is EditResetSearchCountsCommand )
			{
				return OnEditResetSearchCountsCommand( cc );
			}
			return base.OnCommand( cc );
		}

		protected override void BuildStandardToolStripItems( ToolStrip strip )
		{
			base.BuildStandardToolStripItems( strip );

			// The reset button follows the standard toolbar items after a separator.
			Command.AddSeparatorTo( strip );
			( new EditResetSearchCountsCommand() ).AddTo( this, strip );
		}

		protected override void BuildContextMenu( ToolStrip strip )
		{
			if( EnableInfoBar == true )
			{
				( new ViewToggleShowInfoBarCommand() ).AddTo( this, strip );
			}

			( new ViewRefreshCommand() ).AddTo( this, strip );
            (new FileExportToCSVCommand()).AddTo(this, strip);

			// The charting entry appears only when this editor, the root editor and the branding
			// all allow charting.
			if( CanSendToCharting &&
				RootEditor.SupportsCharting &&
                Branding.Name == Brand.LiveHelp )
			{
				Command.AddSeparatorTo( strip );
				( new MiscSelectChartingColumnCommand() ).AddTo( this, strip );
			}

			if( CanRunProperties )
			{
				Command.AddSeparatorTo( strip );
				( new EditPropertiesCommand() ).AddTo( this, strip );
			}
		}
        public override string RegistryRoot
        {
            // A key of its own keeps this view's saved chart column and legend apart from other
            // grid editors.
            get { return "FeedbackExplorerNoSearchResultsGridViewEditor"; }
        }

        public override string TypeLabel
        {
            get { return S.Get( "FeedbackExplorerGridViewEditor.SearchWithNoResultsLabel",
                "Searches With No Results" ); }
        }

		public override bool CanSendToCharting
		{
			get { return true; }
		}

		protected override string ChartAxisXTitle
		{
            get { return S.Get( "FeedbackExplorerGridViewEditor.QueryColumnLabel",
				"Search query" ); }
		}

		protected override string ChartAxisXValueColumn
		{
			get
			{
				// With no legend column chosen, Query is added to the grid's legend list as a side
				// effect and then used for the X axis.
				if( GridView.LegendColumns.Count == 0 )
					GridView.LegendColumns.Add( "Query" );
				return GridView.LegendColumns[0];
			}
		}

		protected override double? ChartAxisXInterval
		{
			get
			{
				// An interval of 1 gives every query its own step on the X axis.
				return 1;
			}
		}
    }
}
