<%@ WebHandler Language="C#" Class="CheckAvailability" %>
using System.Web;
using FT.GenericBL;
using FT.UserBL;

public class CheckAvailability : IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        string strUserId = context.Request.QueryString["userId"];
        GenericResponse objResponse = strUserId != null ? User.CheckNewUserRegsIdAvailability(strUserId.ToUpper().Trim()) : User.CheckMobileNoAvailability(context.Request.QueryString["mobileNo"]);
        context.Response.Write(objResponse.ResponseStatus + "|" + objResponse.Messages[0]);
    }
}
