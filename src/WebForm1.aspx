<%@ Page language="c#" Inherits="DataGridAddEditDelete.WebForm1" AutoEventWireup="false" %>
<html>
	<body>
		<form runat="server">
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True">
				<Columns>
					<asp:BoundColumn DataField="NewsTitle" HeaderText="Title" />
					<asp:BoundColumn DataField="NewsDetail" HeaderText="Detail" />
					<asp:BoundColumn DataField="NewsID" HeaderText="ID" ReadOnly="True" />
					<asp:EditCommandColumn EditText="Edit" UpdateText="Update" CancelText="Cancel" />
					<asp:ButtonColumn Text="Delete" CommandName="Delete" />
				</Columns>
			</asp:DataGrid>
			<asp:Label id="Label1" runat="server" /><br>
			Title <asp:TextBox id="TitleTextBox" runat="server" />
			Detail <asp:TextBox id="DetailTextBox" runat="server" />
			<asp:Button id="AddNewsButton" runat="server" Text="Add News" />
		</form>
	</body>
</html>
