/*
 * Maintains Warehouse records on one page: a paged, sortable grid of warehouses next to a form for
 * adding, editing and deleting. The form has two modes set by InitButton. In add mode only Add
 * shows and the fields are blank (InitAdd). In edit mode, entered when the grid's edit command
 * loads a record through SetFormBy, Update, Delete and Continue show. BindAttribute copies the
 * form into a Warehouse for both add and update, while txtId and txtCodeHide carry the edited
 * record's id and original code across postbacks. Every change ends with BindGrid refetching the
 * whole list. Deletes from both the grid and the button go through DeleteRecord, which refuses a
 * warehouse that still has locations.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
using PersistenceLayer;
namespace Evmero.Syvitor.Web	
{
    public class WarehousePWeb : BasePage
    {
        protected DataGrid grid;
        protected Label lblMessage;
        protected Button btnContinue;
        protected Button btnDelete;
        protected Button btnUpdate;
        protected Button btnAdd;
        protected Label lblInsertDate;
        protected Label Label5;
        protected Label lblInsertOperater;
        protected Label Label4;
        protected CheckBox chkFlag;
        protected Label Label3;
        protected TextBox txtRemark;
        protected Label Label2;
        protected TextBox txtMaster;
        protected Label Label1;
        protected RequiredFieldValidator Requiredfieldvalidator1;
        protected TextBox txtName;
        protected Label lblName;
        protected ValidationSummary ErrorSummary;
        protected RequiredFieldValidator reqId;
        protected TextBox txtCode;
        protected Label lblCode;
        protected TextBox txtCodeHide;
        protected TextBox txtId;
        protected Label lblTitle;

        private void Page_Load(object sender, System.EventArgs e)
        {
            //CheckPermission
            Principal p=this.CurrentUser();
            // Permission code "105" guards this page on every request.
            this.CheckPermissionPage(p.Id,"","105");
            ResponseWriteDeleteScript();
            lblMessage.Visible=false;
            // The confirm is attached on every request; returning false from it in the browser
            // cancels the delete postback.
            btnDelete.Attributes.Add("onClick","javascript:return confirm('确定要删除此记录吗?');");
            if(!this.Page.IsPostBack)
            {
                // The page size comes from application state, so a missing "PageSize" entry makes
                // ToString throw.
                grid.PageSize=int.Parse(this.Application["PageSize"].ToString());
                this.InitAdd();
                this.BindGrid();
            }
        }
        

        /// <summary>
        /// true shows only Add; false hides Add and shows Update, Delete and Continue.
        /// </summary>
        private void InitButton(bool isAdd)
        {
            btnAdd.Visible        =   isAdd;
            btnUpdate.Visible     =   !isAdd;
            btnDelete.Visible     =   !isAdd;
            btnContinue.Visible   =   !isAdd;
        }


        /// <summary>
        /// Clearing txtId means a later Add generates a new id, and the Delete button does nothing
        /// until a row is edited again.
        /// </summary>
        private void InitAdd()
        {
            this.txtId.Text            =   "";
            this.txtCode.Text          =   "";
            // The stored original code is cleared as well, so no stale code from an edited record
            // is carried into the next update.
            this.txtCodeHide.Text      =   "";
            this.txtName.Text          =   "";
			this.txtMaster.Text        =   "";
            this.txtRemark.Text        =   "";
            chkFlag.Checked            =   true;
            lblInsertOperater.Text     =   this.CurrentUser().Id;
            lblInsertDate.Text         =   DateTime.Now.ToString();
            this.InitButton(true); 
        }

        /// <summary>
        /// The full list is fetched on every bind, and the grid's own page index and the sort state
        /// set by SortGrid decide what is shown.
        /// </summary>
        private void BindGrid()
        {
            DataView dataView                               =   WarehouseSystem.AllWarehouse(true,"").DefaultView;
            Evmero.Syvitor.Framework.Common.ReSet(this.grid, dataView);
            this.grid.DataSource                            =   dataView;
            this.grid.DataBind();
        }

        

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
            
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.grid.PageIndexChanged+=new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
            this.grid.EditCommand+=new DataGridCommandEventHandler(this.grid_EditCommand);
            this.grid.SortCommand+=new DataGridSortCommandEventHandler(this.grid_SortCommand);
            this.grid.DeleteCommand+=new DataGridCommandEventHandler(this.grid_DeleteCommand);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void btnContinue_Click(object sender, System.EventArgs e)
        {
            this.InitAdd();
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Warehouse remarks are limited to 100 characters.
            if(!Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许100个字符之内",100))
            {
                return ;	
            }
            Warehouse w                =   new Warehouse();
            // In add mode txtId is empty after InitAdd, so the id is generated below.
            BindAttribute(w);
            
            if(w.Id=="")
            {
                w.Id                   =   LoginSystem.GetTableId("Warehouse").ToString();            	
            }
          
            // Uniqueness is checked with the whole bound object before saving.
            if(!WarehouseSystem.CheckWarehouseIsUnique(w))
            {
                lblMessage.Text        =   "失败：仓库编号已经存在,请确保唯一";
                lblMessage.Visible     =   true;
                return ;	
            }           
 
            try
            {
                w.Save();
            }
            catch(LeaseException ee)
            {
                if(ee.ErrorType==LeaseExceptionType.PrimaryConflictException)
                {
                    lblMessage.Text    =   "失败：新增记录时,主关键字冲突";
                    lblMessage.Visible =   true;           
                    return ;
                }
                else
                {
                    throw ee;
                }
            }
            // The grid is rebound before the form resets so that the new warehouse appears at
            // once.
            this.BindGrid();
            lblMessage.Text            =   "成功：新增记录成功";
            lblMessage.Visible         =   true;
            this.InitAdd();
        }

        private void BindAttribute(Warehouse w)
        {
            w.Id                       =   txtId.Text.Trim();
            w.Remark                   =   txtRemark.Text.Trim();
            w.Code                     =   this.txtCode.Text.Trim();
            // The checkbox maps to "Y"/"N"; SetFormBy treats only "Y" as checked.
            w.Flag                     =   this.chkFlag.Checked==true?"Y":"N";
            w.InsertDate               =   System.DateTime.Now;
            // Insert date and operator are set to now and the current user on every bind, updates
            // included, which replaces the values shown in the form.
            w.InsertOperater           =   this.CurrentUser().Id;
			w.Master                   =   this.txtMaster.Text.Trim();
            w.Name                     =   this.txtName.Text.Trim();
            // Every warehouse saved from this page gets IsFinishProduct "Y".
            w.IsFinishProduct          =   "Y";
	     }

        private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clears the highlighted row, because after sorting that row index points to a
            // different record.
            grid.SelectedIndex         =   -1;
            Evmero.Syvitor.Framework.Common.SortGrid(grid, e.SortExpression);
            this.BindGrid();
        }

        private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The DataGrid does not rebind by itself, so the new page index needs BindGrid to take
            // effect.
            grid.CurrentPageIndex      =   e.NewPageIndex;
            this.BindGrid();
        }

        private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            grid.SelectedIndex = e.Item.ItemIndex ;
            // The id comes from the clicked row's data key; an empty key leaves the form
            // unchanged.
            string id          =   grid.DataKeys[e.Item.ItemIndex ].ToString() ;
            if(id!="")
            {
                Warehouse w                =   new Warehouse();
                w.Id                       =   id;
                // Retrieve loads the remaining fields for this Id before the form is filled.
                w.Retrieve();
                this.SetFormBy(w);
                this.InitButton(false);
            }
        }

        private void SetFormBy(Warehouse w)
        {
            this.txtId.Text                =   w.Id;
			this.txtCode.Text              =   w.Code; 
            // Keeps the original code so that btnUpdate can tell whether the user changed it.
            this.txtCodeHide.Text          =   w.Code;
            this.txtName.Text              =   w.Name;
            this.txtRemark.Text            =   w.Remark;
            this.txtMaster.Text            =   w.Master;
            this.chkFlag.Checked           =   w.Flag=="Y"?true:false;
            this.lblInsertDate.Text        =   w.InsertDate.ToString(); 
            this.lblInsertOperater.Text    =   w.InsertOperater;
        }

        private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            grid.SelectedIndex             =   e.Item.ItemIndex ;
            // The key is read from the clicked row of the current page only.
            string id                      =   grid.DataKeys[e.Item.ItemIndex ].ToString();
            if(id!="")
            {
                Warehouse w                =   new Warehouse();
                w.Id                       =   id;
                DeleteRecord(w);
                this.BindGrid();
            }
        }

        /// <summary>
        /// The location check runs before Delete, so a warehouse with locations is never deleted
        /// here.
        /// </summary>
        public void DeleteRecord(Warehouse w)
        {
            if(WarehouseSystem.WarehouseHasLocation(w.Id))
            {
                lblMessage.Text            =   "失败：此仓库中具有库位，请先确认删除相应的库位信息";
                lblMessage.Visible         =   true;  
                return ;	
            }
            try
            {
                w.Delete();
            }
            catch(LeaseException ee)
            {
                // A RestrictException is reported as the record no longer existing; other
                // LeaseExceptions are rethrown.
                if(ee.ErrorType==LeaseExceptionType.RestrictException)
                {
                    lblMessage.Text    =   "失败：删除记录遇到错误,记录已经不存在";
                    lblMessage.Visible =   true;           
                    return ;
                }
                else
                {
                    throw ee;
                }
            }
            lblMessage.Text            =   "成功：删除记录成功";
            lblMessage.Visible         =   true; 
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            // txtId holds a value only in edit mode, so in add mode this click does nothing.
            string id                  =   txtId.Text.Trim();
            if(id!="")
            {
                Warehouse w                =   new Warehouse();
                w.Id                       =   id;
                DeleteRecord(w);
                // The form resets and the grid rebinds whatever the delete outcome; InitAdd leaves
                // lblMessage alone, so DeleteRecord's message stays visible.
                InitAdd();
                this.BindGrid();
            }
        }

        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
           if(!Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许100个字符之内",100))
            {
                return ;	
            }
			
			Warehouse w                =   new Warehouse();
            // Unlike btnAdd, the object is flagged IsPersistent and keeps the Id from txtId
            // instead of a generated one.
            w.IsPersistent             =   true;
			            	
             BindAttribute(w);
           
            

            // A failed uniqueness check is ignored when the code is unchanged. For example,
            // editing a record whose code stays "A1" has txtCodeHide equal to txtCode, so it saves
            // even if the check matched the record itself.
            if(!WarehouseSystem.CheckWarehouseIsUnique(w) && this.txtCodeHide.Text.Trim()!=this.txtCode.Text.Trim())
            {
                lblMessage.Text        =   "失败：仓库编号已经存在,请确保唯一";
                lblMessage.Visible     =   true;
            }
            else
            {
                // This Save has no LeaseException handling, so any failure goes to the caller.
                w.Save();              
                lblMessage.Text        =   "成功：更新记录成功";
                lblMessage.Visible     =   true;
            }
            // The form returns to add mode whether or not the update was saved.
            this.InitAdd();
            this.BindGrid();   
        }
      
    }
}
