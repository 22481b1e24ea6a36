namespace IxriTor
{
    public partial class SiteMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

        protected global::System.Web.UI.WebControls.Image imgLogo;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divRegister;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor lnkHeadLoginStatus;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLoginFailed;

        protected global::System.Web.UI.WebControls.Label lblLoginName;

        protected global::System.Web.UI.WebControls.Button btnLogout;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
    }
}
