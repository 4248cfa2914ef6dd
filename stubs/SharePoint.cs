// Stand-in for the SharePoint server object model (Microsoft.SharePoint), which can't be had here:
// an in-memory site read from an XML file such as sharepoint-site.xml, with only the members that
// LANDANIX.API calls and the SPContext that a host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPContext
    {
        public static SPContext Current { get; set; }

        public SPSite Site { get; set; }
    }

    /// <summary>
    /// The url names the XML file that holds the site's content.
    /// </summary>
    public class SPSite : IDisposable
    {
        private XElement _site;

        public SPSite(string url)
        {
            Url = url;
            _site = XElement.Load(url);
        }

        public string Url { get; private set; }

        public SPWeb OpenWeb(string strUrl)
        {
            if (_site == null)
                throw new ObjectDisposedException("SPSite");
            XElement web = _site.Elements("web").FirstOrDefault(w => (string)w.Attribute("url") == strUrl);
            if (web == null)
                throw new FileNotFoundException("There is no Web named \"" + strUrl + "\".");
            return new SPWeb(web);
        }

        /// <summary>
        /// Releases the site's content: a disposed site opens no web.
        /// </summary>
        public void Dispose()
        {
            _site = null;
        }
    }

    public class SPWeb : IDisposable
    {
        private SPListCollection _lists;

        internal SPWeb(XElement web)
        {
            _lists = new SPListCollection(web);
        }

        public SPListCollection Lists
        {
            get
            {
                if (_lists == null)
                    throw new ObjectDisposedException("SPWeb");
                return _lists;
            }
        }

        /// <summary>
        /// Releases the web's lists: a disposed web has none to give.
        /// </summary>
        public void Dispose()
        {
            _lists = null;
        }
    }

    public class SPListCollection
    {
        private readonly XElement _web;

        internal SPListCollection(XElement web)
        {
            _web = web;
        }

        public SPList TryGetList(string listTitle)
        {
            XElement list = _web.Elements("list").FirstOrDefault(l => (string)l.Attribute("title") == listTitle);
            return list == null ? null : new SPList(list);
        }
    }

    public class SPQuery
    {
        public string Query { get; set; }

        public uint RowLimit { get; set; }
    }

    public class SPList
    {
        private readonly XElement _list;

        internal SPList(XElement list)
        {
            _list = list;
        }

        /// <summary>
        /// Orders by the query's first OrderBy field (values compared as text) and keeps at most
        /// RowLimit items, 0 meaning all.
        /// </summary>
        public SPListItemCollection GetItems(SPQuery query)
        {
            IEnumerable<SPListItem> items = _list.Elements("item").Select(i => new SPListItem(i));
            XElement orderBy = XElement.Parse("<Query>" + query.Query + "</Query>").Elements("OrderBy").Elements("FieldRef").FirstOrDefault();
            if (orderBy != null)
            {
                string name = (string)orderBy.Attribute("Name");
                Func<SPListItem, string> key = item => Convert.ToString(item[name]);
                if (string.Equals((string)orderBy.Attribute("Ascending"), "false", StringComparison.OrdinalIgnoreCase))
                    items = items.OrderByDescending(key, StringComparer.Ordinal);
                else
                    items = items.OrderBy(key, StringComparer.Ordinal);
            }
            if (query.RowLimit > 0)
                items = items.Take((int)query.RowLimit);
            return new SPListItemCollection(items.ToList());
        }
    }

    public class SPListItemCollection : IEnumerable
    {
        private readonly List<SPListItem> _items;

        internal SPListItemCollection(List<SPListItem> items)
        {
            _items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    /// <summary>
    /// Each attribute of the item's element is a field.
    /// </summary>
    public class SPListItem
    {
        private readonly XElement _item;

        internal SPListItem(XElement item)
        {
            _item = item;
            Fields = new SPFieldCollection(item);
        }

        public SPFieldCollection Fields { get; private set; }

        public object this[string fieldName]
        {
            get
            {
                XAttribute field = _item.Attribute(fieldName);
                if (field == null)
                    throw new ArgumentException("Column '" + fieldName + "' does not exist.");
                return field.Value;
            }
        }
    }

    public class SPFieldCollection
    {
        private readonly XElement _item;

        internal SPFieldCollection(XElement item)
        {
            _item = item;
        }

        public bool ContainsField(string fieldName)
        {
            return _item.Attribute(fieldName) != null;
        }
    }
}
