/*
 * On first load, fills the user details control with the user named in the userId query string and
 * selects that user's state and city.
 */
using System;

public partial class _Default : FT.BasePage
{
    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        FT.UserBL.User objUser = FT.UserBL.User.GetUser(Request.QueryString["userId"]);
        if (!IsPostBack && objUser != null)
        {
            this.ucUserDetails.LoadUser(objUser);
            this.ucUserDetails.ChangeState(objUser.State, objUser.City);
        }
    }
}
