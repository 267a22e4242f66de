using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace DataGridAddEditDelete 
{
	public class WebForm1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TitleTextBox;
		protected System.Web.UI.WebControls.TextBox DetailTextBox;
		protected System.Web.UI.WebControls.Button AddNewsButton;
		/// <summary>
		/// Static, so it is shared by every request to this page; each Page_Load rewrites it before
		/// use.
		/// </summary>
		static string DB_CONN_STRING="";
		static string provider = "Provider=Microsoft.Jet.OLEDB.4.0;";
		static string db="\\database\\NewsDB.mdb";

		System.Data.OleDb.OleDbConnection conn;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// MapPath(".") is the page's folder, so with C:\site the source becomes
			// C:\site\database\NewsDB.mdb.
			string m_filepath ="Data Source="+Server.MapPath(".");

			//OledB conection string use data source to access file 
			DB_CONN_STRING=provider+m_filepath+db;

			conn = new System.Data.OleDb.OleDbConnection(DB_CONN_STRING);

			// The handlers run after Load and rebind on their own, so binding happens here only on
			// the first request; postbacks restore the grid from view state.
			if( !this.Page.IsPostBack )
				BindDataGrid();
		}

		public void BindDataGrid()
		{
			// sql statment 
			const string sqlstatment="SELECT * FROM NewsTable ORDER BY NewsID DESC";
			// Replaces the page-level connection; callers close it before calling here.
			conn = null;
			// try,catch block for exception handelling 
			try
			{
				conn = new System.Data.OleDb.OleDbConnection( DB_CONN_STRING );
				conn.Open();
				
				// OledB adaptor for retrieving data set 
				System.Data.OleDb.OleDbDataAdapter m_adaptor= new System.Data.OleDb.OleDbDataAdapter(sqlstatment,conn);

				// data set for holding rows of table 
				System.Data.DataSet m_dataset = new System.Data.DataSet();
				
				// filling dataset
				m_adaptor.Fill(m_dataset,"*");
				
				//datagrid datasource set to dataset
				DataGrid1.DataSource=m_dataset;

				// for binding datagrid 
				DataGrid1.DataBind();
				conn.Close();
			}
			catch(Exception err)
			{
				conn.Close();
				// Appends, so any earlier status text stays in front of the error.
				Label1.Text +=err.Message;
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
			this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_EditCommand);
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.AddNewsButton.Click += new System.EventHandler(this.AddNewsButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		// event fires for cancel button/Undo edit
		private void DataGrid1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
     
			DataGrid1.EditItemIndex = -1;
			BindDataGrid();  
		}

		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{       
			//try, catch block for delete operations 
     
			try
			{ 
				// check whether connection exits 
				if( conn.State == ConnectionState.Closed )
					conn.Open();

				// get newID from datagrid 
				string newsID=e.Item.Cells[2].Text;

				// delete statment 
				string m_deleteQuery = "DELETE FROM NewsTable WHERE NewsID=?";

				//OleDB comand object for executing delete statments 
				System.Data.OleDb.OleDbCommand m_deleteCmd=new System.Data.OleDb.OleDbCommand(m_deleteQuery, conn);
				// The single ? takes this value by position; the name plays no part in binding.
				m_deleteCmd.Parameters.Add("@NewsID", newsID);

				m_deleteCmd.ExecuteNonQuery();
				Label1.Text = "Item deleted";

				conn.Close();
				BindDataGrid(); 
				 
				
      
			}
			catch(Exception err)
			{
				conn.Close();
				Label1.Text +=err.Message;
			}
		}

		// event fires for edit button 
		private void DataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// ItemIndex counts from the start of the current page, which is what EditItemIndex
			// expects.
			DataGrid1.EditItemIndex = e.Item.ItemIndex;
			BindDataGrid();            
		}

		// event fires for pagination
		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			BindDataGrid();
		}

		// event fires for update button 
		private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				// check whether connection exits 
				if( conn.State == ConnectionState.Closed )
					conn.Open();

				// get data in text boxes for updating 
				TextBox m_title = (TextBox)e.Item.Cells[0].Controls[0];
				// In edit mode, cells 0 and 1 must hold a TextBox as their first control;
				// otherwise the cast throws and the catch reports it.
				TextBox m_detail= (TextBox)e.Item.Cells[1].Controls[0];
				// Cells[2] must be the NewsID column; reordering the grid columns changes which
				// row gets updated or deleted.
				string newsID=e.Item.Cells[2].Text;

				// sql statment update 
				string m_updateQuery= "UPDATE NewsTable SET NewsTable.NewsTitle = ?, NewsTable.NewsDetail = ? WHERE (((NewsTable.NewsID)=?))";
				// Update operation on table NewsTable adding newstitle and news detail 
				System.Data.OleDb.OleDbCommand m_cmd=new System.Data.OleDb.OleDbCommand(m_updateQuery, conn);
				// OleDb fills the ? placeholders by position, not by name, so these Adds must stay
				// in the order title, detail, ID to match the statement.
				m_cmd.Parameters.Add("@NewsTitle", m_title.Text);
				m_cmd.Parameters.Add("@NewsDetail", m_detail.Text);
				m_cmd.Parameters.Add("@NewsID", newsID);
				m_cmd.ExecuteNonQuery();
				Label1.Text = "Update has been made";

				conn.Close();

				// Clear edit mode before rebinding, or the updated row stays open for editing.
				DataGrid1.EditItemIndex = -1;
				BindDataGrid();
			}
			catch(Exception err)
			{
				conn.Close();
				Label1.Text +=err.Message;
			}          
		}

		// event fire when Add News button is clicked 
		private void AddNewsButton_Click(object sender, System.EventArgs e)
		{       
			// try, catch block for insert operations 
			try
			{ 
				// check whether connection exits 
				if( conn.State == ConnectionState.Closed )
					conn.Open();

				// Insert SQL 
				string m_insertSQL="INSERT INTO NewsTable (NewsTitle, NewsDetail) VALUES (?, ?)";

				//OleDB comand object for executing insert 
				System.Data.OleDb.OleDbCommand m_commObj=new System.Data.OleDb.OleDbCommand(m_insertSQL, conn);
				// Parameters fill the ? placeholders by position and the names are not matched, so
				// title must stay before detail.
				m_commObj.Parameters.Add("@NewsTitle", TitleTextBox.Text);
				m_commObj.Parameters.Add("@NewsDetail", DetailTextBox.Text);

				m_commObj.ExecuteNonQuery();
				Label1.Text = " New item inserted";

				// close connection 
				conn.Close();
				BindDataGrid();  
				
      
			}
			catch(Exception err)
			{
				conn.Close();
				Label1.Text +=err.Message;
			}
		}
	}
}
