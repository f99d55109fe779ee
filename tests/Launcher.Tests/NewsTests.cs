/*
 * Checks that the news file next to the test binaries deserializes into News items with every
 * field filled, and that plain text throws a JsonException.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using Xunit;

namespace Launcher.Tests
{
    public class NewsTests
    {
        [Fact]
        public void ShippedNewsReadsIntoItems()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/news/body.txt");
            // WebClient treats the absolute local path as a file URI, so the string download reads
            // the file from disk.
            using (WebClient downloader = new WebClient())
            {
                var news = Launcher.Util.Json.Deserialize<ObservableCollection<News>>(downloader.DownloadString(path));

                Assert.NotEmpty(news);
                Assert.All(news, item =>
                {
                    Assert.False(string.IsNullOrEmpty(item.Title));
                    Assert.False(string.IsNullOrEmpty(item.Date));
                    Assert.False(string.IsNullOrEmpty(item.Body));
                    Assert.StartsWith("https://", item.Link);
                });
            }
        }

        [Fact]
        public void TextThatIsNotJsonThrows()
        {
            // ThrowsAny also accepts types derived from JsonException, such as the reader error
            // Newtonsoft raises for text that is not JSON.
            Assert.ThrowsAny<JsonException>(() => Launcher.Util.Json.Deserialize<ObservableCollection<News>>("The server is down"));
        }
    }
}
