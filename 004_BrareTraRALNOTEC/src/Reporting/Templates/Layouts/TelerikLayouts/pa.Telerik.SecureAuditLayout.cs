/*
 * Declares a Telerik Reporting layout derived from AnalysisReportLayoutBase, holding fields for
 * its report items: a SQL data source, a page header with a logo and a title, a detail section
 * with a table, and a page footer. The public constructor's only step is InitializeComponent, the
 * method the Telerik designer owns.
 */
using System.ComponentModel;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using BrareTra.RALNOTEC.Reporting.Infrastructure;

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
	public class SecureAuditLayout : AnalysisReportLayoutBase
	{
		/// <summary>
		/// SQL data source field, named for alert details.
		/// </summary>
		private Telerik.Reporting.SqlDataSource alertDetailsDataSource;
		private Telerik.Reporting.PageHeaderSection pageHeaderSection;
		/// <summary>
		/// Logo picture and title text box, listed with the page header field.
		/// </summary>
		private Telerik.Reporting.PictureBox logoPictureBox;
		private Telerik.Reporting.TextBox titleTextBox;
		private Telerik.Reporting.DetailSection detailSection;
		/// <summary>
		/// Table in the detail section; three numbered header text boxes follow it.
		/// </summary>
		private Telerik.Reporting.Table detailsTable;
		private Telerik.Reporting.TextBox header1TextBox;
		private Telerik.Reporting.TextBox header2TextBox;
		private Telerik.Reporting.TextBox header3TextBox;
		/// <summary>
		/// Text boxes for device, time, user name, source and source count.
		/// </summary>
		private Telerik.Reporting.TextBox deviceTextBox;
		private Telerik.Reporting.TextBox timeTextBox;
		private Telerik.Reporting.TextBox userNameTextBox;
		private Telerik.Reporting.TextBox sourceTextBox;
		private Telerik.Reporting.TextBox sourceCountTextBox;
		/// <summary>
		/// Six numbered pairs of text boxes, one value box and one data box for each number from 1
		/// to 6.
		/// </summary>
		private Telerik.Reporting.TextBox fieldValue1TextBox;
		private Telerik.Reporting.TextBox fieldData1TextBox;
		private Telerik.Reporting.TextBox fieldValue2TextBox;
		private Telerik.Reporting.TextBox fieldData2TextBox;
		private Telerik.Reporting.TextBox fieldValue3TextBox;
		private Telerik.Reporting.TextBox fieldData3TextBox;
		private Telerik.Reporting.TextBox fieldValue4TextBox;
		private Telerik.Reporting.TextBox fieldData4TextBox;
		private Telerik.Reporting.TextBox fieldValue5TextBox;
		private Telerik.Reporting.TextBox fieldData5TextBox;
		private Telerik.Reporting.TextBox fieldValue6TextBox;
		private Telerik.Reporting.TextBox fieldData6TextBox;
		private Telerik.Reporting.TextBox footerTextBox;
		private Telerik.Reporting.PageFooterSection pageFooterSection;
		private Telerik.Reporting.TextBox dateOfIssueTextBox;
		private Telerik.Reporting.TextBox pageInfoTextBox;
		private Telerik.Reporting.TextBox copyrightTextBox;

		/// <summary>
		/// The constructor takes no arguments and sets nothing outside InitializeComponent.
		/// </summary>
		public SecureAuditLayout()
		{
			//
			// Required for telerik Reporting designer support
			//
			InitializeComponent();
		}

		#region Component Designer generated code
                /// <summary>
                /// Required method for telerik Reporting designer support - do not modify
                /// the contents of this method with the code editor.
                /// </summary>
		private void InitializeComponent()
		{
        }
		#endregion
    }
}
