/*
 * Builds each slider entry of a Repeater from its bound item. Every instantiated template gets a
 * placeholder, which fills itself during data binding with an image, wrapped in a link that opens
 * a new window when the item has a link url.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace LANDANIX.API
{
    public class NivoTemplate : ITemplate
    {
        public void InstantiateIn(Control container)
        {
            PlaceHolder ph = new PlaceHolder();
            // Content waits for DataBinding because the item's DataItem is only set by then.
            ph.DataBinding += new EventHandler(Item_DataBinding);
            container.Controls.Add(ph);
        }

        private static void Item_DataBinding(Object sender, EventArgs e)
        {
            PlaceHolder ph = (PlaceHolder)sender;
            // The cast needs the template to sit in a Repeater, and the item must expose ImageUrl,
            // ImageName, SliderTransitionEffect and LinkUrl, as SliderImage does.
            RepeaterItem container = (RepeaterItem)ph.NamingContainer;
            System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image();
            image.ImageUrl = (string)DataBinder.Eval(container.DataItem, "ImageUrl");
            image.AlternateText = (string)DataBinder.Eval(container.DataItem, "ImageName");
            image.Attributes.Add("title", (string)DataBinder.Eval(container.DataItem, "ImageName"));

            // An effect of "random" adds no data-transition attribute; any other value is written
            // to it as given.
            if ((string)DataBinder.Eval(container.DataItem, "SliderTransitionEffect") != "random")
            {
                image.Attributes.Add("data-transition", (string)DataBinder.Eval(container.DataItem, "SliderTransitionEffect"));
            }

            string linkUrl = (string)DataBinder.Eval(container.DataItem, "LinkUrl");
            if (!Utility.IsNullOrEmpty(linkUrl))
            {
                HyperLink link = new HyperLink();
                link.NavigateUrl = linkUrl;
                link.Target = "_blank";
                link.Controls.Add(image);
                ph.Controls.Add(link);
            }
            else
                ph.Controls.Add(image);
        }
    }
}
