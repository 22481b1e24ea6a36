namespace FENDEDOR
{
    public partial class main
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.DropDownList ddlSelectShop;

        protected global::System.Web.UI.WebControls.Button btnSelect;

        protected global::System.Web.UI.WebControls.Panel pnlErrPlaceHolder;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trUserName;

        protected global::System.Web.UI.WebControls.TextBox txtUserName;

        protected global::System.Web.UI.WebControls.TextBox txtSelectDate;

        protected global::System.Web.UI.WebControls.HiddenField hdfSelectDate;

        protected global::System.Web.UI.WebControls.DropDownList ddlBookingShop;

        protected global::System.Web.UI.WebControls.DropDownList ddlBookingDatetype;

        protected global::System.Web.UI.WebControls.TextBox txtBookingTableCount;

        protected global::System.Web.UI.WebControls.TextBox txtBackTableCount;

        protected global::System.Web.UI.WebControls.DropDownList ddlBookingType;

        protected global::System.Web.UI.WebControls.TextBox txtNotes;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trNotesPS;

        protected global::System.Web.UI.WebControls.TextBox txtNotesPS;

        protected global::System.Web.UI.WebControls.Button btnEdit;

        protected global::System.Web.UI.WebControls.Button btnDelete;

        protected global::System.Web.UI.WebControls.Button btnAdd;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.WebControls.Calendar Calendar1;

        protected global::System.Web.UI.WebControls.Label lblAnimal;

        protected global::System.Web.UI.WebControls.Label lblDate;

        protected global::System.Web.UI.WebControls.Label lblChineseDate;

        protected global::System.Web.UI.WebControls.GridView gvBookInfo;
    }
}
