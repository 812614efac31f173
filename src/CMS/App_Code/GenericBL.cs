/*
 * Loads one XML data set from App_Data into the application cache on first use and serves its
 * State, City, Msg and User tables from there. City queries filter the cached City table through a
 * DataView and return copied tables. Message lookups return the sMsgDesc of a message code. The
 * remaining helpers decode gzip-compressed Base64 text and append error entries to a text log.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Web;

namespace FT.GenericBL
{
    public class GenericConfigManager
    {
        public const bool EXCEPTION_STACKTRACE_STATUS = true;
    }

    public class ConfigManager
    {
        public const int MOBILE_NO_LENGTH = 10;
    }

    public class GenericResponse
    {
        public bool ResponseStatus;
        public ArrayList Messages = new ArrayList();
    }

    public class CacheManager
    {
        public static DataSet GetDataFromCache()
        {
            DataSet dsData = (DataSet)HttpRuntime.Cache["CMS"];
            // On a cache miss the file is read once and stored, so later calls share the same
            // DataSet until the cache evicts it.
            if (dsData == null)
            {
                dsData = new DataSet();
                dsData.ReadXml(HttpRuntime.AppDomainAppPath + "App_Data/CMS.xml");
                HttpRuntime.Cache["CMS"] = dsData;
            }
            return dsData;
        }

        public static DataTable GetStateMasterFromCache()
        {
            return GetDataFromCache().Tables["State"];
        }

        public static DataTable GetCityMasterFromCache()
        {
            return GetDataFromCache().Tables["City"];
        }

        public static DataTable GetCityMasterFromCache(string strStateCode)
        {
            return GetCities("sStateCode = '" + strStateCode + "'");
        }

        public static DataTable GetStateForCityFromCache(string strCityCode)
        {
            return GetCities("sCityCode = '" + strCityCode + "'");
        }

        private static DataTable GetCities(string strFilter)
        {
            // ToTable copies the matching rows; for example, the filter sStateCode = 'KA' yields a
            // new table holding only that state's cities.
            return new DataView(GetCityMasterFromCache(), strFilter, null, DataViewRowState.CurrentRows).ToTable();
        }
    }

    public class MsgManager
    {
        public static string GetMsgCodeValue(string strMsgCode)
        {
            // An unknown code selects no rows, so indexing the first row throws.
            return Convert.ToString(CacheManager.GetDataFromCache().Tables["Msg"].Select("sMsgCode = '" + strMsgCode + "'")[0]["sMsgDesc"]);
        }
    }

    public class GenericMethods
    {
        public static string UnCompress(string strCompressed)
        {
            // Base64 text is decoded to bytes, gunzipped and read back as a string.
            return new StreamReader(new GZipStream(new MemoryStream(Convert.FromBase64String(strCompressed)), CompressionMode.Decompress)).ReadToEnd();
        }
    }

    public class ErrorLog
    {
        public static void WriteLog(string strFileName, string strMethodName, bool blnStackTraceStatus, Exception ex)
        {
            File.AppendAllText(HttpRuntime.AppDomainAppPath + "App_Data/ErrorLog.txt", DateTime.Now + " " + strFileName + " " + strMethodName + ": " + ex.Message + "\n" + (blnStackTraceStatus ? ex.StackTrace + "\n" : ""));
        }
    }
}
