/*
 * Checks that NewsParser.Parse reads the news elements of a server XML string, puts them newest
 * first and turns each date attribute into a DateTime.
 */
using System;
using Veltafen.Network;
using Xunit;

namespace Game.Tests
{
    public class BuildTests
    {
        [Fact]
        public void NewsParserReadsServerNewsNewestFirst()
        {
            var news = NewsParser.Parse(
                "<game_news><news title=\"Old\" content=\"first\" date=\"2014-01-02\"/>" +
                "<news title=\"New\" content=\"second\" date=\"2014-02-03\"/><other/></game_news>");
            // The other element gives no item, and the later-dated New comes ahead of Old.
            Assert.Equal(2, news.Count);
            Assert.Equal("New", news[0].GetTitle());
            Assert.Equal("first", news[1].GetContent());
            Assert.Equal(new DateTime(2014, 1, 2), news[1].GetDate());
        }
    }
}
