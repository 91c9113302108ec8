/*
 * Exercises Util's file helpers inside a TestWorld data folder, its Graph-style picture URL
 * builder and its random picks. A PNG is saved into a folder that does not exist yet, then loaded
 * back with its size kept; a missing file loads as the "NoneAvatar" sprite. The delete helpers
 * remove only PNGs or every file, and they pass over missing files and folders.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>Util's picture and file helpers and its random picks.</summary>
    public class LogicUtilTests
    {
        // A real PNG round trip into a folder that does not exist yet, then the file helpers.
        [Fact]
        public void PictureAndFileHelpers()
        {
            using var world = new TestWorld();
            var folder = Path.Combine(world.DataDir, "AvatarFB");

            // The AvatarFB folder does not exist before this call.
            Util.SaveTextureToFile(folder, new Texture2D(200, 150), "42.png");

            var pathPng = Path.Combine(folder, "42.png");
            Assert.True(Util.CheckExistFile(pathPng));
            var loaded = Util.LoadAvatarSprite(folder, "42.png").texture;
            Assert.Equal(200, loaded.width);
            Assert.Equal(150, loaded.height);
            Assert.Equal("NoneAvatar", Util.LoadAvatarSprite(folder, "missing.png").name);

            var pathText = Path.Combine(folder, "note.txt");
            File.WriteAllText(pathText, "x");
            // Only the .png is removed; the text file is still there.
            Util.DeleteAllPngInFolder(folder);
            Assert.False(Util.CheckExistFile(pathPng));
            Assert.True(Util.CheckExistFile(pathText));
            Util.DeleteAllFileInFolder(folder);
            Assert.Empty(Directory.GetFiles(folder));

            File.WriteAllText(pathText, "x");
            Util.RemoveFile(pathText);
            Assert.False(Util.CheckExistFile(pathText));
            // Missing files and folders are no error.
            Util.RemoveFile(pathText);
            Util.DeleteAllFileInFolder(Path.Combine(folder, "none"));
            Util.DeleteAllPngInFolder(Path.Combine(folder, "none"));

            // The two drawing calls only have to run without throwing.
            Util.DrawActualSizeTexture(Vector2.zero, loaded, 2f);
            Util.DrawSimpleText(Vector2.zero, new GUIStyle(), "text");
        }

        /// <summary>
        /// With no size or type, no query is added. Otherwise the query starts "?g&amp;" and adds
        /// width, height and type, in that order.
        /// </summary>
        [Theory]
        [InlineData(null, null, null, "/42/picture")]
        [InlineData(50, null, null, "/42/picture?g&width=50")]
        [InlineData(50, 60, "large", "/42/picture?g&width=50&height=60&type=large")]
        public void GetPictureUrl(int? width, int? height, string type, string expected)
        {
            using var world = new TestWorld();
            Assert.Equal(expected, Util.GetPictureURL("42", width, height, type));
        }

        // The draws avoid the excluded values, and give up once every value has been drawn.
        [Fact]
        public void RandomPicks()
        {
            using var world = new TestWorld();
            for (var i = 0; i < 20; i++)
            {
                // The upper bound is never drawn: with 0 to 3 excluded from 0..5, only 4 is left.
                // The 20 passes make a lucky pass unlikely.
                Assert.Equal(4, Util.RandomKhac(0, 5, new List<int> { 0, 1, 2, 3 }));
                Assert.Equal(1, Util.RandomKhac(0, 2, 0));
            }
            // When the only value is excluded, the draw gives up and returns that value.
            Assert.Equal(0, Util.RandomKhac(0, 1, 0));
            Assert.Equal(2, Util.RandomKhac(2, 3, new List<int> { 2 }));

            var friend = new Dictionary<string, object> { ["id"] = "42", ["first_name"] = "Lan", ["last_name"] = "Vu" };
            var picked = Util.RandomFriend(new List<object> { friend });
            // The picked friend keeps only the id and first name.
            Assert.Equal(new Dictionary<string, string> { ["id"] = "42", ["first_name"] = "Lan" }, picked);
        }
    }
}
