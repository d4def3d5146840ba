/*
 * Creates a throwaway folder of sample photos, copied from the Photos folder beside the test
 * binaries, and deletes it on Dispose. A GUID-named folder under the temp path keeps each instance
 * apart, and In builds paths inside it.
 */
using System;
using System.IO;

namespace Builder.Photo.Tests
{
    /// <summary>
    /// A temporary folder of test photos: a.jpg and b.jpg taken 2010-03-05, c.jpg taken 2011-07-01
    /// (EXIF DateTimeOriginal), and plain.jpg without EXIF, last written 2001-02-03.
    /// </summary>
    internal sealed class PhotoFolder : IDisposable
    {
        internal readonly string Path;

        internal PhotoFolder(string subfolderOfC = "")
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "photos-" + Guid.NewGuid().ToString("N"));
            // Creating the combined path also creates Path itself; with the empty default, Combine
            // returns just Path, so c.jpg lands beside the others.
            Directory.CreateDirectory(System.IO.Path.Combine(Path, subfolderOfC));
            string source = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Photos");
            File.Copy(System.IO.Path.Combine(source, "a.jpg"), In("a.jpg"));
            File.Copy(System.IO.Path.Combine(source, "b.jpg"), In("b.jpg"));
            File.Copy(System.IO.Path.Combine(source, "c.jpg"), In(System.IO.Path.Combine(subfolderOfC, "c.jpg")));
            File.Copy(System.IO.Path.Combine(source, "plain.jpg"), In("plain.jpg"));
            File.SetLastWriteTime(In("plain.jpg"), new DateTime(2001, 2, 3, 10, 0, 0));
        }

        internal string In(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        public void Dispose()
        {
            // Recursive, so the optional subfolder and every copied photo go too.
            Directory.Delete(Path, true);
        }
    }
}
