namespace FENDEDOR
{
    public partial class Register
    {
        protected global::System.Web.UI.WebControls.CreateUserWizard RegisterUser;

        protected global::System.Web.UI.WebControls.CreateUserWizardStep RegisterUserWizardStep;

        protected global::System.Web.UI.WebControls.Image imgLogo;
    }
}
