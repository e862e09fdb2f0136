/*
 * Builds a TreeView from a DataTable whose rows point to their parents through NodeParentId,
 * starting from rows whose parent is the string 0. Data binding fills a detached root node, and
 * OnLoad moves its children into Nodes. Each node's text also carries a hidden input holding its
 * value, and the check mode picks the client click handler.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace LOOP.Controls.Web.UI
{
	public enum CheckMode
	{
		single,multi
	}

	[DefaultProperty(""), ToolboxData("<{0}:LoopTreeView runat=server></{0}:LoopTreeView>")]
	public class LoopTreeView : TreeView
	{
        private CheckMode _mode;
		[Browsable(true)]
		public CheckMode Mode
		{
			get
			{ 
				return _mode;
			}

			set
			{
				_mode=value;
			}
		}
        private TreeNode node;
		public LoopTreeView () 
		{
			node=new TreeNode();
			_mode=CheckMode.multi;
		}

		protected override void OnLoad(EventArgs e)
		{
			// Single mode passes the server ID to the client function; multi mode passes nothing.
			if (Mode==CheckMode.multi)
				this.Attributes.Add("onclick","CheckEventMulti()");
			else
				this.Attributes.Add("onclick","CheckEventSingle('"+this.ID+"')");

			// Nodes built during data binding are held in a detached root node. Each child is taken
			// out of that root before it is added to Nodes, so the loop ends once the root is empty.
			while (node.ChildNodes.Count>0)
			{
				TreeNode child=node.ChildNodes[0];
				node.ChildNodes.Remove(child);
				Nodes.Add(child);
			}
			base.OnLoad(e);
		}

		protected override void OnDataBinding(EventArgs e)
		{
			// Unless the source is a DataTable holding all four required columns, binding builds
			// nothing.
			DataTable dt=DataSource as DataTable;
			if (dt==null)
				return;
			if (dt.Columns["NodeParentId"]==null)
				return;
			if (dt.Columns["NodeValue"]==null)
				return;
			if (dt.Columns["NodeName"]==null)
				return;
			if (dt.Columns["NodeSequence"]==null)
                return;
			// A level of -1 never counts down to 0, so the whole depth is built; a positive level
			// N builds N tiers.
			DataTable_To_TreeNode(dt,node,"0",-1);
		}

		protected override void OnPreRender(EventArgs e)
		{
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptResource(this.GetType(), "LOOP.Controls.Web.UI.Resources.LoopTreeView.js");
            Page.ClientScript.RegisterClientScriptResource(this.GetType(), "LOOP.Controls.Web.UI.Resources.common.js");
		}

        private object _dataSource;
        public override object DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                _dataSource = value;
            }
        }

        public void DataTable_To_TreeNode(DataTable dt,TreeNode tn,string topId,int level)
		{
			if (level==0)
				return;
			// Every node emits an input with this same name, so the form posts one value per node
			// under a shared name.
			string hidden="<input name=\""+this.ID+"_value\" type=\"hidden\" value=\"{0}\"></input>";
			// Quotes are doubled so the value stays a valid string literal in the Select filter.
			string escapedId=topId==null?topId:topId.Replace("'","''");
			DataRow[] drs=dt.Select("NodeParentId = '"+escapedId+"'","NodeSequence");
			foreach(DataRow dr in drs)
			{
				TreeNode childNode=new TreeNode();
				childNode.Value=dr["NodeValue"].ToString();
				// The name is HTML-encoded before the hidden input is appended, and the value is
				// attribute-encoded.
				childNode.Text=HttpUtility.HtmlEncode(dr["NodeName"].ToString())+string.Format(hidden,HttpUtility.HtmlAttributeEncode(childNode.Value));
				// NodeUrl is optional; rows without the column or with a null keep no link.
				if (dt.Columns["NodeUrl"]!=null && !dr.IsNull("NodeUrl"))
					childNode.NavigateUrl=dr["NodeUrl"].ToString();
				// A node's children are the rows whose NodeParentId equals its NodeValue.
				DataTable_To_TreeNode(dt,childNode,childNode.Value,level-1);
				childNode.Expand();
				tn.ChildNodes.Add(childNode);
			}			
		}
	}
}
