/*
 * Runs against the shared test server of the Server collection. One test uploads random bytes and
 * checks the returned URL, the served content and the progress events. It then sends that URL as a
 * media message from one registered account to another and reads it back on a Peer. The other test
 * checks the conversions between emoji codes, characters and image tags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Xunit;

namespace Wassapp.Tests
{
    /// <summary>
    /// Tests in the Server collection share one ServerFixture and do not run in parallel with each
    /// other.
    /// </summary>
    [Collection("Server")]
    public class MediaTests
    {
        ServerFixture Server;

        public MediaTests(ServerFixture server)
        {
            Server = server;
        }

        [Fact]
        public void AnUploadedFileIsServedAtItsUrlAndGoesOutAsAMediaMessage()
        {
            // A fixed seed gives the same 100000 bytes on every run; the test expects more than
            // one progress event for this size.
            byte[] content = new byte[100000];
            new Random(7).NextBytes(content);
            // The space in the file name is expected to come back percent-encoded as %20 at the
            // end of the URL.
            string path = Path.Combine(Path.GetTempPath(), "wassapp test.jpg");
            File.WriteAllBytes(path, content);

            var progress = new List<long>();
            var media = new WAMedia();
            // Every event must report the full file size as its total; the written counts are kept
            // so the last one can be checked against the length.
            media.FileProgress += (s, e) => { Assert.Equal(content.Length, e.TotalBytes); progress.Add(e.BytesWritten); };
            string url;
            using (FileStream file = new FileStream(path, FileMode.Open))
                url = media.UploadMedia(file);

            Assert.EndsWith("/wassapp%20test.jpg", url);
            Assert.Equal(content, new WebClient().DownloadData(url));
            Assert.Equal(content.Length, progress[progress.Count - 1]);
            Assert.True(progress.Count > 1);

            // Two fresh accounts: other logs in on a Peer to receive, while me logs in through the
            // shared Wassapi and SocketManager to send.
            Account me = Server.Register();
            Account other = Server.Register();
            Peer peer = Peer.Create();
            Assert.True(peer.Login(other.Prefix, other.Number, other.Password));
            ServerFixture.Login(me);
            Wassapi.GetInstance().SendMediaMessage(other.GetFullNumber(), "s.whatsapp.net", "image", url, "wassapp test.jpg", content.Length);
            // The peer is expected to receive the URL as the message text.
            Assert.Equal(url, peer.TakeMessage());
            peer.Stop();
            SocketManager.GetInstance().Close();
        }

        [Fact]
        public void EmojiCodesBecomeCharactersAndCharactersBecomeImages()
        {
            // Unemojify turns :name: codes into characters, including one outside the Basic
            // Multilingual Plane that takes a surrogate pair.
            Assert.Equal("a \uE057 b \U0001F0CF", Emoji.Unemojify("a :happy: b :clown:"));

            // Emojify replaces each character with an img tag pointing at a local file named by
            // its code point in upper-case hex, so the characters themselves must be gone from the
            // output.
            string html = Emoji.Emojify("a \uE057 b \U0001F604");
            Assert.Contains("<img src=\"file://", html);
            Assert.Contains("/emoji/20/E057.png\" />", html);
            Assert.Contains("/emoji/20/1F604.png\" />", html);
            Assert.DoesNotContain("\uE057", html);
            Assert.DoesNotContain("\U0001F604", html);
        }
    }
}
