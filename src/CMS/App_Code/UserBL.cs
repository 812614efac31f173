/*
 * Looks up users in the cached User table and answers availability checks for a user id or a
 * mobile number. The outcome is wrapped in a GenericResponse that carries one message chosen by
 * message code.
 */
using System.Data;
using FT.GenericBL;

namespace FT.UserBL
{
    public class User
    {
        public string UserId, FirstName, LastName, DateOfBirth, AddressLine1, City, State, EMailId, MobileNo;

        public static User GetUser(string strUserId)
        {
            foreach (DataRow drUser in CacheManager.GetDataFromCache().Tables["User"].Rows)
            {
                // The comparison is exact and case-sensitive.
                if ((string)drUser["UserId"] == strUserId)
                {
                    User objUser = new User();
                    foreach (DataColumn dcUser in drUser.Table.Columns)
                    {
                        // Each column of the User table must name a public field of User;
                        // otherwise GetField returns null and the assignment throws.
                        typeof(User).GetField(dcUser.ColumnName).SetValue(objUser, drUser[dcUser]);
                    }
                    return objUser;
                }
            }
            return null;
        }

        public static GenericResponse CheckNewUserRegsIdAvailability(string strUserId)
        {
            return GetResponse(GetUser(strUserId) == null, "WAVTS1", "WAVTS2");
        }

        public static GenericResponse CheckMobileNoAvailability(string strMobileNo)
        {
            bool blnAvailable = true;
            foreach (DataRow drUser in CacheManager.GetDataFromCache().Tables["User"].Rows)
            {
                // Stored mobile numbers are compressed, so each is decoded before comparing; after
                // the first match the && skips decoding for the remaining rows.
                blnAvailable = blnAvailable && GenericMethods.UnCompress((string)drUser["MobileNo"]) != strMobileNo;
            }
            return GetResponse(blnAvailable, "WAVTS4", "WAVTS5");
        }

        private static GenericResponse GetResponse(bool blnStatus, string strTrueMsgCode, string strFalseMsgCode)
        {
            GenericResponse objResponse = new GenericResponse();
            objResponse.ResponseStatus = blnStatus;
            objResponse.Messages.Add(MsgManager.GetMsgCodeValue(blnStatus ? strTrueMsgCode : strFalseMsgCode));
            return objResponse;
        }
    }
}
