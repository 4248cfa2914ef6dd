/*
 * Holds one slider entry's name, image url, link url, alt text and transition effect as settable
 * strings, filled in by the constructor.
 */
using System;

namespace LANDANIX.API
{
    public class SliderImage
    {
        private string _name;
        private string _url;
        private string _link;
        private string _alt;
        private string _transitionEffect;

        public string ImageName
        {
            set { _name = value; }
            get { return _name; }
        }

        public string ImageUrl
        {
            set { _url = value; }
            get { return _url; }
        }

        public string LinkUrl
        {
            set { _link = value; }
            get { return _link; }
        }

        public string ImageAltTag
        {
            set { _alt = value; }
            get { return _alt; }
        }

        public string SliderTransitionEffect
        {
            set { _transitionEffect = value; }
            get { return _transitionEffect; }
        }

        /// <summary>
        /// Arguments are copied unchanged except the link: a null or empty link is stored as
        /// string.Empty, so LinkUrl is never null right after construction, and NivoTemplate then
        /// renders the image without a link.
        /// </summary>
        public SliderImage(string name, string url, string link, string alt, string transitionEffect)
        {
            try
            {
                ImageUrl = url;
                ImageName = name;
                ImageAltTag = alt;
                SliderTransitionEffect = transitionEffect;
                if (!Utility.IsNullOrEmpty(link))
                    LinkUrl = link;
                else
                    LinkUrl = string.Empty;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
