/*
 * Reads items of a SharePoint list into SliderImage objects. The list and query come from Utility,
 * up to count items are fetched with the most recently modified first, and each item is mapped
 * from its title, server url, a caller-named link column and encoded absolute url. Failures
 * surface as a plain Exception whose message is built by Utility.AppendException.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Microsoft.SharePoint;
using System.Web.UI.WebControls;


namespace LANDANIX.API
{
    public static class SliderImageUtility
    {
        public static List<SliderImage> GetSliderImages(string siteUrl, string listName, long count, string linkUrl, string transitionEffect)
        {
            List<SliderImage> sliderImages = new List<SliderImage>();
            if (!(String.IsNullOrEmpty(siteUrl) || String.IsNullOrEmpty(listName)))
            {
                SPWeb web = Utility.GetSPWeb(siteUrl);
                try
                {
                    SPList list = Utility.GetSPList(listName, siteUrl);
                    if (list != null)
                    {
                        SPQuery query = Utility.GetSPQuery();
                        // count goes through its string form to uint, so a negative value fails to
                        // parse and is rethrown below as "Images cannot be created!!".
                        query.RowLimit = uint.Parse(count.ToString());
                        SPListItemCollection items = list.GetItems(query);
                        foreach (SPListItem item in items)
                        {
                            sliderImages.Add(GetSliderImageFromImageListItem(item, linkUrl, transitionEffect));
                        }
                        return sliderImages;
                    }
                    else
                    {
                        // The general handler below catches this throw too, so the message nests
                        // twice, e.g. "<li><li>Exception of type 'System.Exception' was thrown.
                        // ::List does not exist in /x path!!:: </li> ::Images cannot be
                        // created!!:: </li>".
                        throw Utility.AppendException(new Exception(), "List does not exist in " + siteUrl + " path!!");
                    }
                }
                catch (ApplicationException ae)
                {
                    throw Utility.AppendException(ae, (Convert.ToString(ae.InnerException) + "cannot find column."));
                }
                catch (Exception ex)
                {
                    throw Utility.AppendException(ex, "Images cannot be created!!");
                }
            }
            throw Utility.AppendException(new Exception(), "SPWeb url or list name cannot be empty!!");
        }

        private static SliderImage GetSliderImageFromImageListItem(SPListItem item, string linkUrl, string transitionEffect)
        {
            return new SliderImage(
                            Utility.GetStringFieldValue(item, "Title"),
                            Utility.GetStringFieldValue(item, "ServerUrl"),
                            Utility.GetStringFieldValue(item, linkUrl),
                            Utility.GetStringFieldValue(item, "EncodedAbsUrl"),
                            transitionEffect
                            );
        }
    }
}
