<%@ Page Title="注册" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="Register.aspx.cs" Inherits="FENDEDOR.Register" %>

<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Image ID="imgLogo" runat="server" AlternateText="注册" />
    <asp:CreateUserWizard ID="RegisterUser" runat="server" RequireEmail="false">
        <WizardSteps>
            <asp:CreateUserWizardStep ID="RegisterUserWizardStep" runat="server">
                <ContentTemplate>
                    <asp:Panel ID="pnlErrPlaceHolder" runat="server" Visible="false" />
                    <p>
                        <asp:Label ID="UserNameLabel" runat="server" AssociatedControlID="UserName">用户名：</asp:Label>
                        <asp:TextBox ID="UserName" runat="server" />
                        <asp:RequiredFieldValidator ID="UserNameRequired" runat="server" ControlToValidate="UserName"
                            ErrorMessage="请输入用户名" ValidationGroup="RegisterUserValidationGroup">*</asp:RequiredFieldValidator>
                    </p>
                    <p>
                        <asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="Password">密码：</asp:Label>
                        <asp:TextBox ID="Password" runat="server" TextMode="Password" />
                        <asp:RequiredFieldValidator ID="PasswordRequired" runat="server" ControlToValidate="Password"
                            ErrorMessage="请输入密码" ValidationGroup="RegisterUserValidationGroup">*</asp:RequiredFieldValidator>
                    </p>
                    <p>
                        <asp:Label ID="NickNameLabel" runat="server" AssociatedControlID="NickName">昵称：</asp:Label>
                        <asp:TextBox ID="NickName" runat="server" />
                    </p>
                    <asp:Button ID="CreateUserButton" runat="server" Text="注册" OnClick="BtnCreateUser_Click" ValidationGroup="RegisterUserValidationGroup" />
                </ContentTemplate>
                <CustomNavigationTemplate />
            </asp:CreateUserWizardStep>
            <asp:CompleteWizardStep ID="RegisterUserCompleteStep" runat="server" />
        </WizardSteps>
    </asp:CreateUserWizard>
</asp:Content>
