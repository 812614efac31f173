/*
 * Emits the message inside a red unordered list as raw page markup, registered as a startup script
 * without script tags.
 */
using System;
using System.Web.UI;

namespace FT
{
    public class BasePage : Page
    {
        public static void ShowCustomizedErrorMessage(string strMessage, Page objPage, Type objType)
        {
            objPage.ClientScript.RegisterStartupScript(objType, "ErrorMessage", "<ul style=\"color:#c60303\">" + strMessage + "</ul>", false);
        }
    }
}
