/*
 * Renders a pager as a div holding first, previous, next and last links, a page-number box with a
 * jump button, and a formatted summary line. Each link carries a postback reference whose argument
 * is a zero-based page index or the word goto. RaisePostBackEvent stores the chosen index in view
 * state and then raises PagerClick. CurrentIndex and RecordCount are read back from view state,
 * while PageSize and PageViewCount live only in fields, so they hold their defaults unless set
 * during the current request. The embedded script registered in OnPreRender supplies the client
 * function the jump box calls.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace LOOP.Controls.Web.UI
{
	/// <summary>
	/// 分页控件
	/// </summary>
	[DefaultProperty("Text"), ToolboxData(@"<{0}:LoopPager runat=""server""></{0}:LoopPager>")]
	public class LoopPager : Control, IPostBackEventHandler
	{
		#region variant
		/// <summary>
		/// Cached count, returned when view state holds no value or one that cannot be converted.
		/// </summary>
		private int _recordCount;		//记录总数
		/// <summary>
		/// Fallback for CurrentIndex; the setter writes only view state, so this changes only when
		/// the getter reads a value.
		/// </summary>
		private int _currentIndex;		//当前页索引
		private int _pageSize;			//页大小
		/// <summary>
		/// Size of the window of page links that RenderCurrent lays out.
		/// </summary>
		private int _pageViewCount;		//居中页码个数
		private string _style;			//HTML样式
		private string _class;			//class
		private string _addInfo;		//附加信息
		#endregion

		#region structure
		[Bindable(true),Category("Appearance"), DefaultValue(""), Localizable(true)]
		public LoopPager()
		{
			_recordCount=0;
			_currentIndex=0;
			_pageViewCount=10;
			_style="cursor:hand;";
			// Format string for RenderInfo: {0} is the one-based page, {1} the page count and {2}
			// the record count.
			_addInfo="第{0}/{1}页, 共{2}条记录";
			_pageSize=10;//设置默认值
		}
		#endregion

		#region property
		[Browsable(false)]
		public int RecordCount
		{
			get
			{ 
				try
				{
					// The key spelling must match the setter's; a value that fails to convert is
					// ignored and the last cached count is returned.
					if (ViewState["RecoutCount"]!=null)
						_recordCount=Convert.ToInt32(ViewState["RecoutCount"]);
				}
				catch{}
				return _recordCount;
			}

			set
			{
				ViewState["RecoutCount"]=value;
				_recordCount=value;
			}
		}
	
		[Browsable(false)]
		public int CurrentIndex
		{
			get
			{
				try
				{
					// View state may hold an int or the raw string stored by RaisePostBackEvent;
					// both convert here, and a value that can't be converted keeps the cached
					// index.
					if (ViewState["page"]!=null)
						_currentIndex=Convert.ToInt32(ViewState["page"]);
				}
				catch{}
				return _currentIndex;
			}
			set {ViewState["page"]=value;}
		}
		
		[Browsable(false)]
		public int PageCount
		{
			// Recomputed on every read from RecordCount and PageSize.
			get{ return GetPageCount(RecordCount,PageSize);}
		}
	
		[Browsable(true)]
		public int PageSize
		{
			get{ return _pageSize;}

			set{_pageSize=value;}
		}

		[Browsable(true)]
		public int PageViewCount
		{
			get{ return _pageViewCount;}

			set{_pageViewCount=value;}
		}
	
		[Browsable(true)]
		public string ThisStyle
		{
			get{ return _style;}

			set{_style=value;}
		}

		[Browsable(true)]
		public string ThisClass
		{
			get{ return _class;}

			set{_class=value;}
		}

		[Browsable(false)]
		public string AddInfo
		{
			get{ return _addInfo;}

			set{_addInfo=value;}
		}
		#endregion

		#region function
		private int GetPageCount(int recordCount,int pageSize)
		{
			//计算总页数
			int ret=recordCount/pageSize;
			if (recordCount%pageSize!=0)
				ret++;
			return ret;
		}
		#endregion

		#region render
		private void RenderFirst(HtmlTextWriter output)
		{
			// Hidden on the first page; RenderPrev uses the same test.
			if (CurrentIndex<=0)
				return;
			output.RenderBeginTag(HtmlTextWriterTag.Span);
			LinkButton lb=new LinkButton();
			lb.Text="首页";
			// The argument reaches RaisePostBackEvent, which stores it as the new index.
			lb.Attributes.Add("onclick",Page.GetPostBackEventReference(this,"0"));
			lb.Attributes.Add("style",_style);
			lb.RenderControl(output);
			output.RenderEndTag();
		}

		private void RenderLast(HtmlTextWriter output)
		{
			// Hidden on the last page, and also when there are no pages, since PageCount-1 is then
			// -1.
			if (CurrentIndex>=PageCount-1)
				return;
			output.RenderBeginTag(HtmlTextWriterTag.Span);
			LinkButton lb=new LinkButton();
			lb.Text="末页";
			lb.Attributes.Add("onclick",Page.GetPostBackEventReference(this,Convert.ToString(PageCount-1)));
			lb.Attributes.Add("style",_style);
			lb.RenderControl(output);
			output.RenderEndTag();
		}

		private void RenderPrev(HtmlTextWriter output)
		{
			if (CurrentIndex<=0)
				return;
			output.RenderBeginTag(HtmlTextWriterTag.Span);
			LinkButton lb=new LinkButton();
			lb.Text="上一页";
			lb.Attributes.Add("onclick",Page.GetPostBackEventReference(this,Convert.ToString(CurrentIndex-1)));
			lb.Attributes.Add("style",_style);
			lb.RenderControl(output);
			output.RenderEndTag();
		}

		private void RenderNext(HtmlTextWriter output)
		{
			if (CurrentIndex>=PageCount-1)
				return;
			output.RenderBeginTag(HtmlTextWriterTag.Span);
			LinkButton lb=new LinkButton();
			lb.Text="后一页";
			lb.Attributes.Add("onclick",Page.GetPostBackEventReference(this,Convert.ToString(CurrentIndex+1)));
			lb.Attributes.Add("style",_style);
			lb.RenderControl(output);
			output.RenderEndTag();			
		}
		private void RenderGoto(HtmlTextWriter output)
		{
			output.RenderBeginTag(HtmlTextWriterTag.Span);
			TextBox tbPage=new TextBox();
			// RaisePostBackEvent looks up the posted value under this same ClientID-based key, so
			// the two must stay in step.
			tbPage.ID=this.ClientID+"_goto";
			tbPage.Width=30;
			// Shown one-based; RaisePostBackEvent subtracts one again.
			tbPage.Text=Convert.ToString(CurrentIndex+1);
			// Calls a function from the script registered in OnPreRender.
			tbPage.Attributes.Add("onKeyDown","return LoopPager.KeyFilter(13);");
			tbPage.RenderControl(output);
			Button  button=new Button();
			button.Text="跳转";
			button.Attributes.Add("onclick",Page.GetPostBackEventReference(this,"goto"));
			button.CssClass="button";
			button.RenderControl(output);
			output.RenderEndTag();
		}
		/// <summary>
		/// Picks a window of PageViewCount indexes around CurrentIndex: with 20 pages and 10 shown,
		/// index 3 gives pages 0 to 9, index 8 gives 3 to 12, and index 15 gives 10 to 19 so the
		/// window never runs past the last page.
		/// </summary>
		private void RenderCurrent(HtmlTextWriter output)
		{
			//计算显示页码序列
			int i=0;
			int iEnd=0;
			if (PageCount>PageViewCount)
			{
				//可显示当前页码
				if (CurrentIndex-PageViewCount/2<0)
					i=0;
				else 
				{
					if (PageCount-CurrentIndex<PageViewCount)
						i=PageCount-PageViewCount;
					else
						i=CurrentIndex-PageViewCount/2;
				}
				iEnd=i;
			}
			else
			{
				//页码不超出显示
				iEnd=PageCount-PageViewCount;
			}//显示页项
			while (i<iEnd+PageViewCount)
			{
				RenderPage(output,i);
				i++;
			}

		}
		private void RenderPage(HtmlTextWriter output,int index)
		{
			
			// The current page is drawn as plain text and every other page as a postback link.
			if (CurrentIndex==index)
			{//当前页为居中页
				output.RenderBeginTag(HtmlTextWriterTag.Td);
				Label lb=new Label();
				lb.Text=Convert.ToString(index+1);
				lb.RenderControl(output);
				output.RenderEndTag();
			}
			else
			{
				LinkButton lb=new LinkButton();
				output.RenderBeginTag(HtmlTextWriterTag.Td);
				lb.Text=Convert.ToString(index+1);
				lb.Attributes.Add("style",_style);
				lb.Attributes.Add("onclick",Page.GetPostBackEventReference(this,Convert.ToString(index)));
				lb.RenderControl(output);
				output.RenderEndTag();
			}
		}

		private void RenderInfo(HtmlTextWriter output)
		{
			Label info=new Label();
			// On the third of 5 pages with 42 records the arguments are 3, 5 and 42.
			info.Text=String.Format(AddInfo,CurrentIndex+1,PageCount,RecordCount);
			info.RenderControl(output);
		}
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			// The resource name must match a WebResource declaration in the assembly.
			Page.ClientScript.RegisterClientScriptResource(this.GetType(), "LOOP.Controls.Web.UI.Resources.LoopPager.js");
		}

		protected override void Render(HtmlTextWriter output)
		{
			output.AddAttribute(HtmlTextWriterAttribute.Id,ClientID);
			// The class attribute is written only when ThisClass has been set.
			if (_class!=null)
				output.AddAttribute(HtmlTextWriterAttribute.Class,_class);
			output.RenderBeginTag(HtmlTextWriterTag.Div);			

			RenderFirst(output);
			RenderPrev(output);
			RenderNext(output);
			RenderLast(output);

			RenderGoto(output);

			RenderInfo(output);
			output.RenderEndTag();
		}
		#endregion

		#region 事件响应
		/// <summary>
		/// 处理客户端响应
		/// </summary>
		/// <param name="eventArgument">参数</param>
		public void RaisePostBackEvent(string eventArgument)
		{
			//参数为数字表示是分页命令
			int page=0;
			// goto comes from the jump button; any other argument is a page index from a link.
			if (eventArgument=="goto")
			{
				try
				{
					// Clamps the typed one-based number: with 5 pages, typing 9 gives index 4 and
					// typing 0 gives index 0. Input that isn't a number throws, the exception is
					// swallowed, and the stored index stays as it was.
					page=Convert.ToInt32(Context.Request[this.ClientID+"_goto"])-1;
					if (page>PageCount-1)
						page=PageCount-1;
					if (page<0)
						page=0;
				
					ViewState["page"]=page.ToString();
				}
				catch{}
			}
			else
			{
				// Stored unparsed; CurrentIndex converts it when read.
				ViewState["page"]=eventArgument;
			}

			//引发PagerClick事件
			OnPagerClick(EventArgs.Empty);
		}
		#endregion

		#region event control
		/// <summary>
		/// 代理
		/// </summary>
		public delegate void PagerClickEventHandler(object sender,EventArgs e);
		/// <summary>
		/// 事件
		/// </summary>
		public event PagerClickEventHandler PagerClick;
		/// <summary>
		/// 分页点击事件响应
		/// </summary>
		/// <param name="e"></param>
		public void OnPagerClick(EventArgs e)
		{
			if(PagerClick!=null)
			{
				PagerClick(this,e);
			}
		}
		#endregion
	}
}
