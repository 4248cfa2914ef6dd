using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANDANIX.API;
using Microsoft.SharePoint;

namespace LANDANIX.Examples.Slider
{
    /// <summary>
    /// Does a SharePoint page's part: sets the site context, binds the slider images to a Repeater
    /// that renders them with a NivoTemplate, and prints the markup.
    /// Arguments: site content file, siteUrl, listName, count, linkField, transitionEffect.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                SPContext.Current = new SPContext { Site = new SPSite(args[0]) };
                Repeater repeater = new Repeater();
                repeater.ItemTemplate = new NivoTemplate();
                repeater.DataSource = SliderImageUtility.GetSliderImages(args[1], args[2], long.Parse(args[3]), args[4], args[5]);
                repeater.DataBind();
                StringWriter html = new StringWriter();
                repeater.RenderControl(new HtmlTextWriter(html));
                Console.WriteLine(html);
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
