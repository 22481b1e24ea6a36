<%@ Page Title="宴会预约" Language="C#" MasterPageFile="~/SiteMaster.Master" AutoEventWireup="true" CodeBehind="main.aspx.cs" Inherits="FENDEDOR.main" %>

<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <p>
                店铺：<asp:DropDownList ID="ddlSelectShop" runat="server" />
                <asp:Button ID="btnSelect" runat="server" Text="选择" OnClick="btnSelect_Click" />
            </p>
            <asp:Calendar ID="Calendar1" runat="server" OnDayRender="Calendar1_DayRender" OnSelectionChanged="Calendar1_SelectionChanged" />
            <p>
                <asp:Label ID="lblDate" runat="server" />
                <asp:Label ID="lblChineseDate" runat="server" />
                <asp:Label ID="lblAnimal" runat="server" />
            </p>
            <asp:GridView ID="gvBookInfo" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnSelectedIndexChanged="gvBookInfo_SelectedIndexChanged">
                <Columns>
                    <asp:CommandField ShowSelectButton="true" SelectText="选择" />
                    <asp:BoundField DataField="SHOPNAME" HeaderText="店铺" />
                    <asp:BoundField DataField="BOOKINGDATETYPE" HeaderText="预订时间" />
                    <asp:BoundField DataField="TABLECOUNT" HeaderText="宴会席数" />
                    <asp:BoundField DataField="BACKTABLECOUNT" HeaderText="备用席数" />
                    <asp:BoundField DataField="BOOKINGTYPE" HeaderText="预订类型" />
                    <asp:BoundField DataField="NOTES" HeaderText="备注" />
                    <asp:BoundField DataField="USERNAME" HeaderText="用户名" />
                </Columns>
            </asp:GridView>
            <asp:Panel ID="pnlErrPlaceHolder" runat="server" Visible="false" />
            <table>
                <tr id="trUserName" runat="server" visible="false">
                    <td>用户名</td>
                    <td><asp:TextBox ID="txtUserName" runat="server" /></td>
                </tr>
                <tr>
                    <td>日期</td>
                    <td>
                        <asp:TextBox ID="txtSelectDate" runat="server" onchange="document.getElementById('hdfSelectDate').value = this.value.replace(/\D/g, '');" />
                        <asp:HiddenField ID="hdfSelectDate" runat="server" ClientIDMode="Static" />
                    </td>
                </tr>
                <tr>
                    <td>店铺</td>
                    <td><asp:DropDownList ID="ddlBookingShop" runat="server" /></td>
                </tr>
                <tr>
                    <td>预订时间</td>
                    <td><asp:DropDownList ID="ddlBookingDatetype" runat="server" /></td>
                </tr>
                <tr>
                    <td>宴会席数</td>
                    <td><asp:TextBox ID="txtBookingTableCount" runat="server" /></td>
                </tr>
                <tr>
                    <td>备用席数</td>
                    <td><asp:TextBox ID="txtBackTableCount" runat="server" /></td>
                </tr>
                <tr>
                    <td>预订类型</td>
                    <td><asp:DropDownList ID="ddlBookingType" runat="server" /></td>
                </tr>
                <tr>
                    <td>备注</td>
                    <td><asp:TextBox ID="txtNotes" runat="server" /></td>
                </tr>
                <tr id="trNotesPS" runat="server" visible="false">
                    <td>附言</td>
                    <td><asp:TextBox ID="txtNotesPS" runat="server" /></td>
                </tr>
            </table>
            <asp:Button ID="btnEdit" runat="server" Text="编辑" OnClick="btnEdit_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" />
            <asp:Button ID="btnAdd" runat="server" Text="新规" OnClick="btnAdd_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
