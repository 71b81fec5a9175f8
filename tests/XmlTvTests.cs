/*
 * Deserializes a small XMLTV guide from the test output folder into the tv type, then checks that
 * channels, programme times, text, categories, credits and ratings have the expected values.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Xunit;

namespace ZapDreamBox.Tests
{
    public class XmlTvTests
    {
        [Fact]
        public void ReadsChannelsProgrammesCreditsAndRatings()
        {
            tv guide;
            // The reader is disposed right after deserialization, so every assertion runs on the
            // in-memory object graph.
            using (var reader = XmlReader.Create(Path.Combine(StandIns.Bin, "data", "small.xmltv.xml")))
            {
                guide = (tv)new XmlSerializer(typeof(tv)).Deserialize(reader);
            }

            Assert.Equal(new[] { "C1.test", "C2.test" }, Array.ConvertAll(guide.channel, c => c.id));
            Assert.Equal("Canal Un", guide.channel[0].displayname);
            Assert.Equal("http://127.0.0.1/c1.png", guide.channel[0].icon.src);
            Assert.False(guide.channel[0].DontCare);

            var film = guide.programme[0];
            // Both sides are compared in UTC, so the check holds in any local time zone.
            Assert.Equal(new DateTime(2026, 12, 14, 20, 30, 0), film.StartDate.ToUniversalTime());
            Assert.Equal(new DateTime(2026, 12, 14, 22, 15, 0), film.StopDate.ToUniversalTime());
            Assert.Equal("Suite", film.subtitle);
            Assert.Equal("Une histoire.", film.desc.Value);
            Assert.Equal("fr", film.desc.lang);
            Assert.Equal(1999, film.date);
            Assert.Equal(new[] { "Film", "Drame" }, film.category);
            Assert.Equal(new[] { "Jean Réal", "Anne Actrice", "Paul Auteur" }, film.credits.Items);
            // Credit names and their roles are parallel arrays, so each role is read at the same
            // index as its name.
            Assert.Equal(new[] { ItemsChoiceType.director, ItemsChoiceType.actor, ItemsChoiceType.writer }, film.credits.ItemsElementName);
            // Ratings stay as raw strings and are not parsed.
            Assert.Equal("-12", film.rating.value);
            Assert.Equal("3/4", film.starRating.value);
            Assert.Equal("http://127.0.0.1/p.png", film.icon.src);
            Assert.Equal("C2.test", guide.programme[1].channel);
        }
    }
}
