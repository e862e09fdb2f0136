<%@ Page Language="C#" %>
<%@ Register TagPrefix="loop" Namespace="LOOP.Controls.Web.UI" Assembly="LOOP.Controls" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
	// The tests' page for the binding rules: Missing keeps its one node through four bindings,
	// each to a table lacking one column, Level gets the top level only, and NoUrl binds a
	// table without NodeUrl and reports its nodes from its own Load event.
	protected void Page_Load(object sender,EventArgs e)
	{
		Missing.Nodes.Add(new TreeNode("Before"));
		foreach (string column in new string[]{"NodeParentId","NodeValue","NodeName","NodeSequence"})
		{
			DataTable dt=Table();
			dt.Columns.Remove(column);
			Missing.DataSource=dt;
			Missing.DataBind();
		}
		TreeNode root=new TreeNode("Root");
		Level.DataTable_To_TreeNode(Table(),root,"0",1);
		Level.Nodes.Add(root);
		DataTable noUrl=Table();
		noUrl.Columns.Remove("NodeUrl");
		NoUrl.DataSource=noUrl;
		NoUrl.DataBind();
	}

	protected void NoUrl_Load(object sender,EventArgs e)
	{
		Loaded.Text="Loaded "+NoUrl.Nodes.Count;
	}

	DataTable Table()
	{
		DataTable dt=new DataTable();
		foreach (string column in new string[]{"NodeParentId","NodeValue","NodeName","NodeSequence","NodeUrl"})
			dt.Columns.Add(column);
		dt.Rows.Add("0","1","Top","1","");
		dt.Rows.Add("1","2","Child","1","");
		return dt;
	}
</script>
<html>
<body>
	<form runat="server">
		<loop:LoopTreeView ID="Missing" runat="server" />
		<loop:LoopTreeView ID="Level" runat="server" />
		<loop:LoopTreeView ID="NoUrl" runat="server" OnLoad="NoUrl_Load" />
		<asp:Label ID="Loaded" runat="server" />
	</form>
</body>
</html>
