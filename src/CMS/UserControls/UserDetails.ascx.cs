/*
 * Drives a user-details form: on the first request the state and city dropdowns are filled from
 * cached master tables, each topped with a "-1" placeholder, and LoadUser can later switch the
 * form to showing an existing user. In "NUR" mode the server-side availability link is hidden and
 * client-side script handlers and length limits are attached to the inputs. The state and city
 * change handlers keep the two dropdowns consistent, and ChangeState does the same rebinding for
 * callers outside the page. ValidateUserDetails merges the messages of the failed regex validators
 * into one error display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FT.GenericBL;
using System.Data.SqlClient;
using FT.UserBL;

public partial class UserControls_UserDetails : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding runs only on the first request, so on postbacks the lists and the user's
        // selections are left as they are.
        if (!IsPostBack)
        {
            this.txtMobile.MaxLength = ConfigManager.MOBILE_NO_LENGTH;
            // Null is passed as the first item, so the placeholder is inserted separately after
            // binding; inserting before DataBind would be wiped by the bind.
            this.PopulateDropdownList(this.ddlState, CacheManager.GetStateMasterFromCache(), "sStateDesc", "sStateCode", null);

            ListItem liFstItemState = new ListItem();
            liFstItemState.Value = "-1";
            liFstItemState.Text = "-- Select State --";
            this.ddlState.Items.Insert(0, liFstItemState);
            // At first every city is listed, unfiltered; the list is narrowed once a state is
            // chosen.
            this.PopulateDropdownList(this.ddlCity, CacheManager.GetCityMasterFromCache(), "sCityDesc", "sCityCode", null);

            ListItem liFstItemCity = new ListItem();
            liFstItemCity.Value = "-1";
            liFstItemCity.Text = "-- Select City --";
            this.ddlCity.Items.Insert(0, liFstItemCity);

            this.txtUserId.Focus();
        }
        // This check sits outside the IsPostBack block, so it runs on postbacks too; in this mode
        // the user id and mobile number are checked by client script on blur instead of through
        // the link.
        if (Request.QueryString["mode"] == "NUR")
        {
            this.lnkCheckAvailability.Visible = false;
            this.lblUserID.Visible = true;
            this.txtUserId.Attributes.Add("onblur", "javascript:return CheckUserIdAvail();");
            this.txtUserId.Attributes.Add("onkeypress", "javascript:return ValidatKeyPress(event, C_V_ALPHANUM, false);");
            this.txtFirstName.MaxLength = 20;
            this.txtLastName.MaxLength = 19;
            this.txtEmail.MaxLength = 40;
            // The 80 here matches the '80' passed to checkTextAreaMaxLength below.
            this.txtAddress1.MaxLength = 80;
            this.txtAddress1.Attributes.Add("onkeypress", "javascript:return AlphaNumericForAddress(event);");
            this.txtAddress1.Attributes.Add("onkeyDown", "javascript:return checkTextAreaMaxLength(this, event, '80');");
            this.txtMobile.MaxLength = ConfigManager.MOBILE_NO_LENGTH;
            this.txtMobile.Attributes.Add("onkeypress", "javascript:return NumericOnly(event);");
            this.txtMobile.Attributes.Add("onblur", "javascript:return CheckMobileNoAvail();");
        }
    }
    #region Populate Dropdown lists
    /// <summary>
    /// Binds a table to a dropdown and, if liFirstItem is given, inserts it at index 0 after
    /// DataBind. Any exception is logged and swallowed, so the list may be left unbound or empty.
    /// </summary>
    private void PopulateDropdownList(DropDownList ddlTarget, DataTable dtSource, string strTextFieldName, string strValueFieldName, ListItem liFirstItem)
    {
        try
        {
            //add datasource and binding to target list
            ddlTarget.DataSource = dtSource;

            if (strTextFieldName == "DPIdName")
            {
                ddlTarget.DataTextField = strTextFieldName;
            }
            else
            {
                ddlTarget.DataTextField = strTextFieldName;
            }

            ddlTarget.DataValueField = strValueFieldName;

            ddlTarget.DataBind();

            if (liFirstItem != null)
            {
                ddlTarget.Items.Insert(0, liFirstItem);
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("UserDetailsUC.aspx.cs", "PopulateDropdownList", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    #endregion
    public String getDob()
    {
        
        // Returns the raw text with no parsing or date check.
        return this.txtDOB.Text;
    }
    public void clearDob()
    {
        this.txtDOB.Text = string.Empty;
    }


    #region Check User Id Availability
    /// <summary>
    /// Check User Id Availability
    /// </summary>
    protected void lnkCheckAvailability_Click(object sender, EventArgs e)
    {
        try
        {
            GenericResponse objResponse = new GenericResponse();
            // The label is created on each click and added to the cell at run time; it is not
            // recreated on the next postback, so the message shows only in this response.
            Label lblDesc = new Label();
            // An empty or whitespace-only id gets the WAVTS3 message in red, and no lookup is
            // made.
            if (string.IsNullOrEmpty(txtUserId.Text.Trim()))
            {
                lblDesc.Text = MsgManager.GetMsgCodeValue("WAVTS3");
                lblDesc.Style.Add("color", "#c60303");
            }
            else
            {
                // The id is upper-cased and trimmed, so "abc " and "ABC" check the same id. If
                // Messages is empty, the exception is caught and no label is added.
                objResponse = User.CheckNewUserRegsIdAvailability(txtUserId.Text.ToUpper().Trim());
                lblDesc.Text = Convert.ToString(objResponse.Messages[0]);
                // Red marks an unavailable id, blue an available one.
                if (objResponse.ResponseStatus == false)
                {
                    lblDesc.Style.Add("color", "#c60303");
                }
                else if (objResponse.ResponseStatus == true)
                {
                    lblDesc.Style.Add("color", "#064aae");
                }
            }
            tdCheckAvail.Controls.Add(lblDesc);
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("UserControls_UserDetails.ascx", "lnkCheckAvailability_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    #endregion

    /// <summary>
    /// Reads IsValid on the first-name, email and mobile regex validators as they stand when this
    /// handler runs. For example, if email and mobile fail, the text becomes
    /// "&lt;br/&gt;&lt;li&gt;" + email message + "&lt;br/&gt;&lt;li&gt;" + mobile message, args
    /// fails and the combined text is shown once.
    /// </summary>
    protected void ValidateUserDetails(object sender, ServerValidateEventArgs args)
    {
        try
        {
            string strMsg = "";

            if (!this.revFName.IsValid)
            {
                strMsg = strMsg + "<br/><li>" + this.revFName.ErrorMessage;
            }

            if (!this.revEmail.IsValid)
            {
                strMsg = strMsg + "<br/><li>" + this.revEmail.ErrorMessage;
            }

            if (!this.revMobileNo.IsValid)
            {
                strMsg = strMsg + "<br/><li>" + this.revMobileNo.ErrorMessage;
            }

            if (strMsg.Length != 0)
            {
                args.IsValid = false;
                FT.BasePage.ShowCustomizedErrorMessage(strMsg, this.Page, this.GetType());
            }
            else
            {
                args.IsValid = true;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("UserDetailsUC.ascx.cx", "ValidateUserDetails", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    #region Load Values
    /// <summary>
    /// Switches the form to showing an existing user. The id textbox is hidden and its required and
    /// regex validators are disabled, so the hidden, empty box cannot fail validation; the id is
    /// shown in the label instead.
    /// </summary>
    public void LoadUser(FT.UserBL.User objUser)
    {
        
        this.txtUserId.Visible = false;
        this.lnkCheckAvailability.Visible = false;
        this.tdCheckAvail.Visible = false;
        this.rfvUserId.Enabled = false;
        this.revUserId.Enabled = false;
        this.lblUserID.Visible = true;
        this.lblUserID.Text = objUser.UserId;
        this.txtFirstName.Text = objUser.FirstName;
        this.txtLastName.Text = objUser.LastName;
        this.txtDOB.Text = objUser.DateOfBirth;
        this.txtAddress1.Text = objUser.AddressLine1;
        this.ddlCity.SelectedValue = objUser.City;
        this.ddlState.SelectedValue = objUser.State;
        // The email and mobile values from the User object are passed through UnCompress before
        // they are shown.
        this.txtEmail.Text = GenericMethods.UnCompress(objUser.EMailId);
        this.txtMobile.Text = GenericMethods.UnCompress(objUser.MobileNo);
        
    }
    #endregion
    #region State and City dropdown selectedIndexChanges
    /// <summary>
    /// Reloads the city list with only the chosen state's cities, re-adds the "-1" placeholder,
    /// then moves focus on to email.
    /// </summary>
    protected void ddlState_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            
            String strSelectedState;
            //get selected state value
            strSelectedState = this.ddlState.SelectedValue;
            //remove existing items
            this.ddlCity.Items.Clear();
            this.PopulateDropdownList(this.ddlCity, CacheManager.GetCityMasterFromCache(strSelectedState), "sCityDesc", "sCityCode", null);
            ListItem liFstItemCity = new ListItem();    
            liFstItemCity.Value = "-1";
            liFstItemCity.Text = "-- Select City --";       
            this.ddlCity.Items.Insert(0, liFstItemCity);
            this.txtEmail.Focus();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("UserDetailsUC.ascx.cx", "ddlState_SelectedIndexChanged", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Does the same rebinding as the state handler, with no exception handling. The city is
    /// selected only after binding, so it is looked up in the new list.
    /// </summary>
    public void ChangeState(String strStateCode,string strCityCode)
    {
        
        this.ddlCity.Items.Clear();
        this.PopulateDropdownList(this.ddlCity, CacheManager.GetCityMasterFromCache(strStateCode), "sCityDesc", "sCityCode", null);
        ListItem liFstItemCity = new ListItem();
        liFstItemCity.Value = "-1";
        liFstItemCity.Text = "-- Select City --";
        this.ddlCity.Items.Insert(0, liFstItemCity);
        this.ddlCity.SelectedValue = strCityCode;
    }
    /// <summary>
    /// Acts only while the state is still on its placeholder at index 0. Example: with no state
    /// chosen, picking city X looks up X's state (column 2 of the first row), selects it, narrows
    /// the city list to that state and reselects X.
    /// </summary>
    protected void ddlCity_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (ddlState.SelectedIndex == 0)
            {
                String strSelectedCity;

                DataTable dtState;
                //get selected city value
                strSelectedCity = ddlCity.SelectedValue;
                //Get State for selected city
                dtState = CacheManager.GetStateForCityFromCache(strSelectedCity);
                String strStateCode;
                // If the lookup returns no rows, the exception is caught and the dropdowns stay as
                // they were.
                strStateCode = Convert.ToString(dtState.Rows[0][2]);
                ddlState.SelectedValue = strStateCode;
                //Reload the cities of that state
                ChangeState(strStateCode, strSelectedCity);
            }

            // Focus returns to the state list whether or not the state was changed.
            ddlState.Focus();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("UserDetailsUC.ascx.cx", "ddlState_SelectedIndexChanged", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    #endregion
}
