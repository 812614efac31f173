<%@ Control Language="C#" CodeFile="UserDetails.ascx.cs" Inherits="UserControls_UserDetails" %>
<table>
<tr><td>User Id</td><td><asp:TextBox ID="txtUserId" runat="server" /><asp:Label ID="lblUserID" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="rfvUserId" runat="server" ControlToValidate="txtUserId" ErrorMessage="Enter User Id" EnableClientScript="false" />
<asp:RegularExpressionValidator ID="revUserId" runat="server" ControlToValidate="txtUserId" ValidationExpression="[a-zA-Z0-9]+" ErrorMessage="Letters and digits only" EnableClientScript="false" /></td>
<td id="tdCheckAvail" runat="server"><asp:LinkButton ID="lnkCheckAvailability" runat="server" Text="Check Availability" CausesValidation="false" OnClick="lnkCheckAvailability_Click" /></td></tr>
<tr><td>First Name</td><td><asp:TextBox ID="txtFirstName" runat="server" />
<asp:RegularExpressionValidator ID="revFName" runat="server" ControlToValidate="txtFirstName" ValidationExpression="[a-zA-Z ]+" ErrorMessage="First Name: letters only" Display="None" EnableClientScript="false" /></td></tr>
<tr><td>Last Name</td><td><asp:TextBox ID="txtLastName" runat="server" /></td></tr>
<tr><td>Date of Birth</td><td><asp:TextBox ID="txtDOB" runat="server" /></td></tr>
<tr><td>Address</td><td><asp:TextBox ID="txtAddress1" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>State</td><td><asp:DropDownList ID="ddlState" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlState_SelectedIndexChanged" /></td></tr>
<tr><td>City</td><td><asp:DropDownList ID="ddlCity" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCity_SelectedIndexChanged" /></td></tr>
<tr><td>E-mail</td><td><asp:TextBox ID="txtEmail" runat="server" />
<asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="\S+@\S+\.\w+" ErrorMessage="E-mail: not valid" Display="None" EnableClientScript="false" /></td></tr>
<tr><td>Mobile</td><td><asp:TextBox ID="txtMobile" runat="server" />
<asp:RegularExpressionValidator ID="revMobileNo" runat="server" ControlToValidate="txtMobile" ValidationExpression="[0-9]{10}" ErrorMessage="Mobile: 10 digits" Display="None" EnableClientScript="false" />
<asp:CustomValidator ID="cvUserDetails" runat="server" OnServerValidate="ValidateUserDetails" /></td></tr>
</table>
<script type="text/javascript">
var C_V_ALPHANUM = 'A-Za-z0-9';
function ValidatKeyPress(e, strValid, blnSpace) {
    return e.key.length > 1 || new RegExp('^[' + (blnSpace ? ' ' : '') + strValid + ']$').test(e.key);
}
function AlphaNumericForAddress(e) {
    return ValidatKeyPress(e, C_V_ALPHANUM + ',./#-', true);
}
function NumericOnly(e) {
    return ValidatKeyPress(e, '0-9', false);
}
function checkTextAreaMaxLength(txtArea, e, strMaxLength) {
    return e.key.length > 1 || e.ctrlKey || txtArea.value.length < strMaxLength;
}
function CheckAvail(strQuery, strId, fnShow) {
    var strValue = document.getElementById(strId).value.trim(), objRequest = new XMLHttpRequest();
    objRequest.onload = function () { fnShow(objRequest.responseText.split('|')); };
    if (strValue != '') {
        objRequest.open('GET', '<%= ResolveUrl("~/CheckAvailability.ashx") %>?' + strQuery + '=' + encodeURIComponent(strValue));
        objRequest.send();
    }
    return true;
}
function CheckUserIdAvail() {
    return CheckAvail('userId', '<%= txtUserId.ClientID %>', function (arrResponse) {
        var lblUserID = document.getElementById('<%= lblUserID.ClientID %>');
        lblUserID.innerText = arrResponse[1];
        lblUserID.style.color = arrResponse[0] == 'True' ? '#064aae' : '#c60303';
    });
}
function CheckMobileNoAvail() {
    return CheckAvail('mobileNo', '<%= txtMobile.ClientID %>', function (arrResponse) { alert(arrResponse[1]); });
}
</script>
