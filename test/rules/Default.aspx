<%@ Page Language="C#" %>
<%@ Register TagPrefix="loop" Namespace="LOOP.Controls.Web.UI" Assembly="LOOP.Controls" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
	// The tests' page for the binding rules: Missing keeps its one node through four bindings,
	// each to a table lacking one column, and Level gets the top level only.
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
	</form>
</body>
</html>
