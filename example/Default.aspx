<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
	protected void Page_Load(object sender,EventArgs e)
	{
		if (IsPostBack)
			return;
		// The tree's five columns; NodeParentId "0" marks the top level.
		DataTable dt=new DataTable();
		dt.Columns.Add("NodeParentId");
		dt.Columns.Add("NodeValue");
		dt.Columns.Add("NodeName");
		dt.Columns.Add("NodeSequence",typeof(int));
		dt.Columns.Add("NodeUrl");
		dt.Rows.Add("0","1","Fruit & Nuts",2,"");
		dt.Rows.Add("0","2","<Vegetables>",1,"");
		dt.Rows.Add("1","11","Apples",2,"");
		dt.Rows.Add("1","12","Bananas",1,"https://example.org/bananas");
		dt.Rows.Add("11","111","Red apples",1,"");
		dt.Rows.Add("2","21","Carrots",1,"");
		MultiTree.DataSource=dt;
		MultiTree.DataBind();
		SingleTree.DataSource=dt;
		SingleTree.DataBind();
		ShowItems();
	}

	protected void Pager_Click(object sender,EventArgs e)
	{
		ShowItems();
	}

	// Lists the items of the pager's current page.
	void ShowItems()
	{
		Items.Items.Clear();
		int first=Pager.CurrentIndex*Pager.PageSize;
		for (int i=first;i<first+Pager.PageSize&&i<Pager.RecordCount;i++)
			Items.Items.Add("Item "+(i+1));
	}
</script>
<!DOCTYPE html>
<html>
<head>
	<meta charset="utf-8" />
	<title>LOOP.Controls example</title>
</head>
<body>
	<form id="Form" runat="server">
		<loop:LoopPager ID="Pager" runat="server" RecordCount="95" PageSize="10" OnPagerClick="Pager_Click" />
		<asp:BulletedList ID="Items" runat="server" />
		<h3>Mode="multi"</h3>
		<loop:LoopTreeView ID="MultiTree" runat="server" ShowCheckBoxes="All" Mode="multi" />
		<h3>Mode="single"</h3>
		<loop:LoopTreeView ID="SingleTree" runat="server" ShowCheckBoxes="All" Mode="single" />
	</form>
</body>
</html>
