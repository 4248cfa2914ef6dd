/*
 * Tests the slider code against the site in sharepoint-site.xml. xUnit builds the class anew for
 * every test, so each test gets a fresh SPContext whose site is that file. The tests then read
 * images through SliderImageUtility, render them through the Slider example's Main, or read item
 * fields through Utility. Failures come back as exception messages, and the expected ones show how
 * each failure wraps the messages below it in list-item markup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LANDANIX.API;
using Microsoft.SharePoint;
using Xunit;

namespace LANDANIX.Tests
{
    public class SliderTests
    {
        /// <summary>
        /// The file sits next to the test binaries, so the path is built from the app domain's base
        /// folder, not the working folder.
        /// </summary>
        private static readonly string SiteFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sharepoint-site.xml");

        public SliderTests()
        {
            // Sets the static context that the slider code runs under, as the Slider example's
            // Main does; the stub's SPSite loads the whole file as it is built.
            SPContext.Current = new SPContext { Site = new SPSite(SiteFile) };
        }

        [Fact]
        public void GetSliderImagesReadsTheNewestItemsUpToCount()
        {
            // Count 3 is expected to give three of the list's items in this order, each carrying
            // the transition effect that was passed in.
            List<SliderImage> images = SliderImageUtility.GetSliderImages("/", "Slider Pictures", 3, "SlideLink", "fade");
            Assert.Equal(new[] { "Bridge", "Market", "Harbour" }, images.Select(i => i.ImageName));
            Assert.Equal("/SliderPictures/market%20day.jpg", images[1].ImageUrl);
            Assert.Equal("http://localhost/news/market.aspx", images[1].LinkUrl);
            Assert.Equal("http://localhost/SliderPictures/market%20day.jpg", images[1].ImageAltTag);
            Assert.Equal("fade", images[1].SliderTransitionEffect);
            // Bridge has no value for the link field, and that is expected to come out as an empty
            // link, not null.
            Assert.Equal("", images[0].LinkUrl);

            // A count of 0 is expected to give all four items, and a null link field name to give
            // every image an empty link.
            List<SliderImage> all = SliderImageUtility.GetSliderImages("/", "Slider Pictures", 0, null, "fade");
            Assert.Equal(4, all.Count);
            Assert.All(all, i => Assert.Equal("", i.LinkUrl));

            // Under the /events web the same list title names another list, whose single item is
            // Parade.
            Assert.Equal(new[] { "Parade" }, SliderImageUtility.GetSliderImages("/events", "Slider Pictures", 0, "SlideLink", "fade").Select(i => i.ImageName));
        }

        [Fact]
        public void RepeaterRendersEachImageWithItsLinkAndEffect()
        {
            // Of the two images, the first has no link and renders as a bare img, while the second
            // has a link and is wrapped in an anchor that opens a new window.
            Assert.Equal("<img title=\"Bridge\" data-transition=\"fade\" src=\"/SliderPictures/bridge.jpg\" alt=\"Bridge\" />"
                + "<a href=\"http://localhost/news/market.aspx\" target=\"_blank\"><img title=\"Market\" data-transition=\"fade\" src=\"/SliderPictures/market%20day.jpg\" alt=\"Market\" /></a>",
                Render(SiteFile, "/", "Slider Pictures", "2", "SlideLink", "fade"));
            // With the effect random, no image is expected to carry a data-transition attribute,
            // and count 0 renders all of them.
            Assert.DoesNotContain("data-transition", Render(SiteFile, "/", "Slider Pictures", "0", "SlideLink", "random"));
        }

        [Fact]
        public void GetSliderImagesReportsErrorsAsNestedListItems()
        {
            // An empty web url, an empty list name and a web the site lacks each give a single
            // message, which ends the text with a closing list-item tag.
            Assert.EndsWith("::SPWeb url or list name cannot be empty!!:: </li>", Error("", "Slider Pictures", 1));
            Assert.EndsWith("::SPWeb url or list name cannot be empty!!:: </li>", Error("/", "", 1));
            Assert.EndsWith("::Cannot open site:: </li>", Error("/news", "Slider Pictures", 1));
            // A missing list is wrapped twice, first in the inner message about the list and then
            // in the outer one. So the text opens with two li tags, and both messages come in that
            // order.
            string missing = Error("/", "Banners", 1);
            Assert.StartsWith("<li><li>", missing);
            Assert.EndsWith("::List does not exist in / path!!:: </li> ::Images cannot be created!!:: </li>", missing);
            // A negative count fails with only the outer message, so the list lookup is not what
            // reports it.
            string negative = Error("/", "Slider Pictures", -1);
            Assert.StartsWith("<li>", negative);
            Assert.EndsWith("::Images cannot be created!!:: </li>", negative);
            Assert.DoesNotContain("List does not exist", negative);
        }

        [Fact]
        public void FieldValuesOfAnItem()
        {
            // Finds the item whose Title is Harbour by reading the list's items through the list
            // and query helpers.
            SPListItem item = Utility.GetSPList("Slider Pictures").GetItems(Utility.GetSPQuery()).Cast<SPListItem>()
                .Single(i => i.GetStringFieldValue("Title") == "Harbour");
            Assert.Equal("http://localhost/news/harbour.aspx", item.GetStringFieldValue("SlideLink"));
            // A field the item lacks and an empty field name are both expected to give null, not
            // an exception.
            Assert.Null(item.GetStringFieldValue("Author"));
            Assert.Null(item.GetStringFieldValue(""));
            // Active holds boolean text and reads true; text that is not a boolean, a missing
            // field and an empty name all read false.
            Assert.True(item.GetBoolFieldValue("Active"));
            Assert.False(item.GetBoolFieldValue("Title"));
            Assert.False(item.GetBoolFieldValue("Author"));
            Assert.False(item.GetBoolFieldValue(""));
        }

        private static string Error(string siteUrl, string listName, long count)
        {
            // ThrowsAny accepts any exception type, derived ones included, and hands back the
            // exception so that its message can be checked.
            return Assert.ThrowsAny<Exception>(() => SliderImageUtility.GetSliderImages(siteUrl, listName, count, "SlideLink", "fade")).Message;
        }

        private static string Render(params string[] args)
        {
            StringWriter output = new StringWriter();
            // Console.SetOut swaps the process-wide writer, so everything Main prints, markup or
            // error message, lands in output; Trim drops the newline that WriteLine adds.
            Console.SetOut(output);
            // Main returns 1 after printing an exception's message, so asserting 0 ensures that
            // the returned text is markup.
            Assert.Equal(0, LANDANIX.Examples.Slider.Program.Main(args));
            return output.ToString().Trim();
        }
    }
}
