/*
 * Static helpers for ASP.NET Web Forms pages fill list controls with pay methods, years, months,
 * days, AM/PM or DataTable rows, move items between lists, and read or set a date across three
 * drop-downs. A date equal to 1 January 1900 or DateTime.MinValue counts as empty. DataGrid
 * sorting keeps its state in the grid's Attributes: SortGrid writes the sort expression and a
 * direction flag, and ReSet reads the expression back when it binds a DataView.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Collections;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;
namespace Evmero.Syvitor.Framework
{
	/// <summary>
	/// Summary description for Common.
	/// </summary>
	public class Common
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Common()
		{
			
		}
		/// <summary>
		/// 得到DateTime的默认值
		/// </summary>
		public static DateTime NullDate()
		{
			return new DateTime(1900,1,1);
		}

		/// <summary>
		/// Comparison the TDate is NULL or Not
		/// </summary>
		/// <returns>True if null, otherwise False</returns>
		public static bool IsNullDate(System.DateTime TDate) 
		{
			// A date is null only when it equals the 1900-01-01 default or DateTime.MinValue
			// exactly; any nonzero time of day makes the span nonzero.
			TimeSpan tempSpan= TDate.Subtract(NullDate());
			System.TimeSpan tempSpan1 = TDate.Subtract(DateTime.MinValue);
			if(tempSpan.TotalDays==0 || tempSpan1.TotalDays ==0) 
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		public static void SelectFlg(ListControl rbl ,string flg)
		{
			//把RadioList控件与参数值相符的值选中
			for(int idx=0;idx<rbl.Items.Count;idx++)
			{
				// Selects the first item whose value matches exactly; if none matches, the current
				// selection is left unchanged.
				if(rbl.Items[idx].Value==flg)
				{
					rbl.SelectedIndex=idx;
					break;
				}
			}
		}

		/// <summary>
		/// The caller supplies the display texts, while the stored values are the codes CS, CK and
		/// TS in that order.
		/// </summary>
		public static void BindPayMethodTo(DropDownList list, string strCS, string strCK, string strTS)
		{
			list.Items.Clear();
			list.Items.Add(new ListItem(strCS, "CS"));
			list.Items.Add(new ListItem(strCK, "CK"));
			list.Items.Add(new ListItem(strTS, "TS"));
		}


		public static void ReSet(DataGrid dg, DataView dv)
		{
			//得到排序参数
			if(dg.Attributes["SortExpression"]!=null)
				dv.Sort = dg.Attributes["SortExpression"];

			//计算最大可用页
			int pageMax = (dv.Count-1) / dg.PageSize ;
			// Example: 25 rows with PageSize 10 give (25-1)/10 = 2, so a current page of 3 or more
			// is pulled back to 2.
			if ( pageMax < 0) 
				pageMax = 0;
			//如果CurrentPageIndex>maxPage ，修正Grid中的当前页值，否则错误
			if ( dg.CurrentPageIndex > pageMax ) 
				dg.CurrentPageIndex = pageMax ;

			//真正绑定数据集
			//Bind Data
			dg.DataSource = dv;
			// DataBind is not called here, so the caller binds the grid afterwards.
			dg.SelectedIndex = -1;
			dg.Visible = true;
		}

		/// <summary>
		/// Adds count consecutive years from startYear, with text equal to value; a count of 0 or
		/// less leaves the list empty.
		/// </summary>
		public static void BindYearTo(DropDownList list, int startYear, int count)
		{
			list.Items.Clear();
			for(int i = 0;i<count;i++)
			{
				list.Items.Add(new ListItem(startYear.ToString(), startYear.ToString()));
				startYear++;
			}
		}

		public static void BindMonthTo(DropDownList list)
		{
			list.Items.Clear();
			for(int i = 1;i<=12;i++)
			{
				list.Items.Add(i.ToString());
			}
		}


		public static void BindDayTo(DropDownList list, int year, int month)
		{
			list.Items.Clear();
			// DaysInMonth accounts for leap years, e.g. 2024 and month 2 give 29 items; a month
			// outside 1-12 throws.
			int days = DateTime.DaysInMonth(year,month);
			for(int i = 1;i<=days;i++)
			{
				list.Items.Add(i.ToString());
			}
		}

		public static void BindAmPm(DropDownList list)
		{
			//绑定下拉表单
			list.Items.Clear();
			list.Items.Add("AM");
			list.Items.Add("PM");
		}

		public static void TransferListBox(ListControl lcSource, ListControl lcDes)
		{
			// Walks backward so that removing an item does not shift the indexes still to visit.
			for(int i=lcSource.Items.Count-1;i>=0;i--) 
			{
				if(lcSource.Items[i].Selected)
				{
					lcDes .Items.Add(new ListItem(lcSource.Items[i].Text,lcSource.Items[i].Value));
					// Remove is given a new ListItem and removes the item with the same text and
					// value.
					lcSource.Items.Remove(new ListItem(lcSource.Items[i].Text,lcSource.Items[i].Value));
				}
			}
		}


		/// <summary>
		/// Removes from lcSource each item whose text and value also appear in lcDes; lcDes itself
		/// is not changed.
		/// </summary>
		public static void RemoveListBox(ListControl lcSource, ListControl lcDes)
		{
			for(int i=lcDes.Items.Count-1;i>=0;i--) 
			{
				lcSource.Items.Remove(new ListItem(lcDes.Items[i].Text,lcDes.Items[i].Value));
			}
		}

		public static ArrayList ListBoxToArray(ListControl lcSource)
		{
			ArrayList arrayList = new ArrayList();
			// Values are collected in reverse list order, last item first.
			for(int i=lcSource.Items.Count-1;i>=0;i--) 
			{
				arrayList.Add(lcSource.Items[i].Value);
			}
			return arrayList;
		}

		public static void BindDrop(ListControl lc, DataTable dt, string strText, string strValue, string FirstText, string FirstValue)
		{
			lc.Items.Clear();
			// The caller's placeholder item comes first, then one item per row from the named text
			// and value columns.
			lc.Items.Add(new ListItem(FirstText,FirstValue));
			foreach(DataRow dr in dt.Rows)
			{
				lc.Items.Add(new ListItem(dr[strText].ToString(),dr[strValue].ToString()));
			}
			lc.DataBind();
		}

		public static void BindDrop(ListControl lc, DataTable dt, string strText, string strValue)
		{
			lc.Items.Clear();
			foreach(DataRow dr in dt.Rows)
			{
				lc.Items.Add(new ListItem(dr[strText].ToString(),dr[strValue].ToString()));
			}
			lc.DataBind();
		}
		/// <summary>
		/// Example: "/app" and "a.aspx" give "/app/a.aspx", and an empty url gives "/a.aspx"; a
		/// null url throws at EndsWith.
		/// </summary>
		public static string WebPath(string strUrl, string strFile)
		{
			string webpath = strUrl;
			if(webpath == "")
			{
				webpath = "/";
			}
			if(!webpath.EndsWith("/"))
			{
				webpath += "/";
			}
			return webpath + strFile;
		}

		/// <summary>
		/// Does nothing for a null date. Otherwise it marks the matching year and month, rebuilds
		/// the days for that month, and then marks the matching day; drpDay must be a DropDownList
		/// or the cast throws.
		/// </summary>
		public static void BindDrop(ListControl drpYear, ListControl drpMonth, ListControl drpDay,DateTime tmpTime)
		{
			if(!IsNullDate(tmpTime))
			{
				foreach(ListItem item in drpYear.Items)
				{
					item.Selected = false;
					if(item.Value == tmpTime.Year.ToString())
					{
						item.Selected = true;
					}
				}
				foreach(ListItem item in drpMonth.Items)
				{
					item.Selected = false;
					if(item.Value == tmpTime.Month.ToString())
					{
						item.Selected = true;
					}
				}
				BindDayTo((DropDownList)drpDay, tmpTime.Year, tmpTime.Month);

				foreach(ListItem item in drpDay.Items)
				{
					item.Selected = false;
					if(item.Value == tmpTime.Day.ToString())
					{
						item.Selected = true;
					}
				}				
			}
		}
		/// <summary>
		/// props,加载html代码
		/// </summary>
		public static string GetHtmlCode(string strHtml)
		{
			string htmlCode=string.Empty;
			if(strHtml==null)
			{
				strHtml=string.Empty;
			}
			// Encodes first so markup in the text shows literally, then turns newlines into <br/>
			// and spaces into &nbsp;; this needs a current HttpContext.
			htmlCode=System.Web.HttpContext.Current.Server.HtmlEncode(strHtml).Replace("\n","<br/>");
			htmlCode=htmlCode.Replace(" ","&nbsp;");
			return htmlCode;
		}

		/// <summary>
		/// props,字符串截取
		/// </summary>
		public static string GetLeftString(string source,int length)
		{
			// Example: "abcdef" with length 3 gives "abc..."; a null source throws.
			if(source.Length>length)
			{
				return source.Substring(0,length)+"...";
			}
			else
			{
				return source;
			}

		}
		/// <summary>
		/// 排序
		/// </summary>
		/// <param name="dg"></param>
		/// <param name="sortExpression"></param>
		public static void SortGrid(DataGrid dg, string sortExpression)
		{
			// Direction toggles on each call. ASC starts as true, so the first call stores the
			// plain expression and sets ASC to false. The next call appends DESC and sets ASC back
			// to true. The flag is shared across columns.
			if(dg.Attributes["ASC"] == null)
				dg.Attributes.Add("ASC","true");

			dg.Attributes["SortExpression"] = sortExpression;
			if(dg.Attributes["ASC"]=="true")
			{
				dg.Attributes["ASC"] = "false";
				return;
			}
			dg.Attributes["SortExpression"] += " DESC" ;
			dg.Attributes["ASC"]="true";
		}

		public static bool CheckMultTextBox(TextBox TB, Label lblMessage,string ErrMessage,int dbLength)
		{
			// The message is only shown on failure; it is not hidden or cleared when the text
			// fits.
			if(TB.Text.Length>dbLength)
			{
				lblMessage.Visible=true;
				lblMessage.Text=ErrMessage;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Date,得到前台输入的时间
		/// </summary>
		public static DateTime GetApplicationTime(DropDownList yearList, DropDownList monthList, DropDownList dayList)
		{
			// Throws if a list has no selected item, if a value is not numeric, or if the day does
			// not exist in that month.
			return new DateTime(int.Parse(yearList.SelectedItem.Value),int.Parse(monthList.SelectedItem.Value),int.Parse(dayList.SelectedItem.Value));
		}


		/// <summary>
		/// Fills the years 2003 to 2038 and the months 1-12. With no selection yet, SelectedItem is
		/// the first item, so the day list is built for January 2003.
		/// </summary>
		public static void BindDropDate(DropDownList yearList, DropDownList monthList, DropDownList dayList)
		{
			// 绑年
			Common.BindYearTo(yearList,2003,36);

			// 绑月
			Common.BindMonthTo(monthList);

			// 绑天
			Common.BindDayTo(dayList, Convert.ToInt16(yearList.SelectedItem.Value), Convert.ToInt16(monthList.SelectedItem.Value));
		}

	}
}
