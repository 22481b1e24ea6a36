namespace FENDEDOR
{
    public partial class login
    {
        protected global::System.Web.UI.WebControls.Panel pnlErrPlaceHolder;

        protected global::System.Web.UI.WebControls.ValidationSummary LoginUserValidationSummary;

        protected global::System.Web.UI.WebControls.HyperLink RegisterHyperLink;

        protected global::System.Web.UI.WebControls.Login loginUser;

        protected global::System.Web.UI.WebControls.Image imgLogo;
    }
}
