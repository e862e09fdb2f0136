/*
 * Declares the three embedded JavaScript files as web resources so the pager and tree view can
 * register them by these exact names.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

[assembly: WebResource("LOOP.Controls.Web.UI.Resources.LoopPager.js", "text/javascript")]
[assembly: WebResource("LOOP.Controls.Web.UI.Resources.LoopTreeView.js", "text/javascript")]
[assembly: WebResource("LOOP.Controls.Web.UI.Resources.common.js", "text/javascript")]

namespace LOOP.Controls.Web.UI.Resources
{
	public class Resources :System.Web.UI.WebControls.WebControl
	{
		public Resources()
        {
        }
	}
}
