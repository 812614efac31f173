<%@ Page Language="C#" CodeFile="Default.aspx.cs" Inherits="_Default" %>
<%@ Register Src="~/UserControls/UserDetails.ascx" TagPrefix="uc" TagName="UserDetails" %>
<html>
<body>
<form runat="server">
<uc:UserDetails ID="ucUserDetails" runat="server" />
<asp:Button ID="btnSubmit" runat="server" Text="Submit" />
</form>
</body>
</html>
