<%@ Page Title="登录" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="FENDEDOR.login" %>

<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Image ID="imgLogo" runat="server" AlternateText="登录" />
    <asp:ValidationSummary ID="LoginUserValidationSummary" runat="server" ValidationGroup="LoginUserValidationGroup" />
    <asp:Login ID="loginUser" runat="server" RenderOuterTable="false">
        <LayoutTemplate>
            <p>
                <asp:Label ID="UserNameLabel" runat="server" AssociatedControlID="UserName">用户名：</asp:Label>
                <asp:TextBox ID="UserName" runat="server" />
                <asp:RequiredFieldValidator ID="UserNameRequired" runat="server" ControlToValidate="UserName"
                    ErrorMessage="请输入用户名" ToolTip="请输入用户名" ValidationGroup="LoginUserValidationGroup">*</asp:RequiredFieldValidator>
            </p>
            <p>
                <asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="Password">密码：</asp:Label>
                <asp:TextBox ID="Password" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="PasswordRequired" runat="server" ControlToValidate="Password"
                    ErrorMessage="请输入密码" ToolTip="请输入密码" ValidationGroup="LoginUserValidationGroup">*</asp:RequiredFieldValidator>
            </p>
            <asp:Button ID="LoginButton" runat="server" Text="登录" OnClick="BtnLogin_Click" ValidationGroup="LoginUserValidationGroup" />
        </LayoutTemplate>
    </asp:Login>
    <asp:Panel ID="pnlErrPlaceHolder" runat="server" Visible="false" />
    <asp:HyperLink ID="RegisterHyperLink" runat="server">注册</asp:HyperLink>
</asp:Content>
