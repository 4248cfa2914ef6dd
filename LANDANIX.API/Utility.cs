/*
 * Wraps SharePoint access in helpers that open a new SPSite from the current context, open a web
 * and a list from it, read item fields with fallbacks instead of errors, and build a query ordered
 * newest-modified first. The openers replace any error with a plain Exception whose message chains
 * the old message with a label.
 */
using System;
using Microsoft.SharePoint;
using System.Web;
using System.Web.UI.WebControls;

namespace LANDANIX.API
{
    public static class Utility
    {
        /// <summary>
        /// Opens a new site at the current context's url; the caller disposes it.
        /// </summary>
        public static SPSite GetSPSite()
        {
            try
            {
                return new SPSite(SPContext.Current.Site.Url);
            }
            catch (Exception e)
            {
                throw Utility.AppendException(e, "Cannnot open SPSite");
            }
        }

        /// <summary>
        /// Opens the web at siteUrl in a new site; the caller disposes it.
        /// </summary>
        public static SPWeb GetSPWeb(string siteUrl)
        {
            try
            {
                return Utility.GetSPSite().OpenWeb(siteUrl);
            }
            catch (Exception e)
            {
                throw Utility.AppendException(e, "Cannot open site");
            }

        }

        public static SPList GetSPList(string listName)
        {
            // Without a site url, the list is looked up in the web at "/".
            return Utility.GetSPList(listName, "/");
        }

        public static SPList GetSPList(string title, string siteUrl)
        {
            try
            {
                // TryGetList returns null for an unknown title instead of throwing, so callers
                // must test for null.
                return GetSPWeb(siteUrl).Lists.TryGetList(title);
            }
            catch (Exception e)
            {
                throw Utility.AppendException(e, "Cannot open list.");
            }
        }

        public static string GetStringFieldValue(this SPListItem item, string fieldName)
        {
            // A null or empty field name, or a column absent from the item, gives null; a present
            // but null value converts to an empty string.
            if (!fieldName.IsNullOrEmpty() && item.Fields.ContainsField(fieldName))
            {
                try
                {
                    return Convert.ToString(item[fieldName]);
                }
                catch
                {
                    return null;
                }
            }
            else
                return null;
        }


        public static bool GetBoolFieldValue(this SPListItem item, string fieldName)
        {
            // Missing columns and values that cannot convert to bool both give false, so a false
            // result does not show whether the read failed.
            if (!fieldName.IsNullOrEmpty() && item.Fields.ContainsField(fieldName))
            {
                try
                {                    
                    return Convert.ToBoolean(item[fieldName]);
                }
                catch
                {
                    return false;
                }
            }
            else
                return false;
        }

        public static SPQuery GetSPQuery()
        {
            SPQuery query = new SPQuery();
            query.Query = GetOrderByModified();
            return query;
        }

        private static string GetOrderByModified()
        {
            return "<OrderBy><FieldRef Name=\"Modified\" Ascending=\"False\" /></OrderBy>";
        }

        public static bool IsNullOrEmpty(this string str)
        {
            return (string.IsNullOrEmpty(str));
        }

        public static Exception AppendException(this Exception ex, string str)
        {
            // Only the message carries over: "Boom" with "Cannot open site" becomes "<li>Boom
            // ::Cannot open site:: </li>", and the original exception's type and stack trace are
            // dropped.
            return (new Exception("<li>" + ex.Message + " ::" + str + ":: </li>"));
        }
    }
}
