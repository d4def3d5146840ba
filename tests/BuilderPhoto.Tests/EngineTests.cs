/*
 * Runs DirectoryEngine's scan and organize passes against temporary photo folders made by
 * PhotoFolder, which each test disposes when it ends. The scan tests check how photos are grouped
 * into days and how the subfolder is reached. The organize tests check folder and file naming,
 * numbering that never overwrites, kept names with collisions, and deletion of originals. The
 * three date constants are the days that the fixture photos fall on in these assertions.
 */
using System;
using System.IO;
using System.Linq;
using Builder.Photo.Engine;
using Xunit;

namespace Builder.Photo.Tests
{
    public class EngineTests
    {
        private static readonly DateTime March5 = new DateTime(2010, 3, 5);
        private static readonly DateTime July1 = new DateTime(2011, 7, 1);
        private static readonly DateTime February3 = new DateTime(2001, 2, 3);

        [Fact]
        public void ScanGroupsByExifDayFallsBackToFileTimeAndDeepDiveReachesSubfolders()
        {
            // The argument names a subfolder. Only the deep scan reaches the c.jpg inside it.
            using (PhotoFolder photos = new PhotoFolder("sub"))
            {
                // A file that is no image is left out; a date of zeros falls back to the file time.
                File.WriteAllText(photos.In("notes.jpg"), "not a photo");
                File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Photos", "zero.jpg"), photos.In("zero.jpg"));
                // The file time is set so that zero.jpg falls back onto February3, where it joins
                // plain.jpg. That is why that day counts 2.
                File.SetLastWriteTime(photos.In("zero.jpg"), February3);
                Postback status = new Postback();
                // In the shallow scan, notes.jpg adds no day or count, and the indexer gives null
                // for a day that was not found.
                DateTimeCollection top = DirectoryEngine.GenerateDates(photos.Path, "*.jpg", false, status);

                Assert.Equal(2, top.Count);
                Assert.Equal(2, top[March5].Count);
                Assert.Equal(2, top[February3].Count);
                Assert.Null(top[July1]);
                Assert.Equal(string.Empty, status.Status);

                DateTimeCollection deep = DirectoryEngine.GenerateDates(photos.Path, "*.jpg", true, status);

                // The deep scan adds the July1 day from sub/c.jpg, making 3 days.
                Assert.Equal(3, deep.Count);
                Assert.Equal(photos.In(Path.Combine("sub", "c.jpg")), deep[July1][0].FileName);
            }
        }

        [Fact]
        public void OrganizeFilesUsedDaysByPatternAndNeverOverwrites()
        {
            using (PhotoFolder photos = new PhotoFolder())
            {
                string output = photos.In("out");
                DateTimeCollection dates = DirectoryEngine.GenerateDates(photos.Path, "*.jpg", false, new Postback());
                dates[March5].SetTitle("Trip");
                // A day with UseDate false is skipped by organizing, so no 2001.02.03 folder
                // appears.
                dates[February3].UseDate = false;
                ImageParameters parameters = new ImageParameters();
                parameters.Directory = photos.Path;
                parameters.OutputDirectory = output;
                // NumberOfItems sets the width of the number: 2 gives "01".
                parameters.NumberOfItems = 2;

                DirectoryEngine.GenerateImages(parameters, dates, new Postback());
                // The second run does not overwrite. It numbers on from 03, so two photos leave
                // four files, and this run's log names file 04.
                string log = DirectoryEngine.GenerateImages(parameters, dates, new Postback());

                string folder = Path.Combine(output, "2010.03.05 - Trip");
                Assert.Equal(new[] { "2010.03.05 - Trip - 01.jpg", "2010.03.05 - Trip - 02.jpg", "2010.03.05 - Trip - 03.jpg", "2010.03.05 - Trip - 04.jpg" },
                    Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal));
                Assert.False(Directory.Exists(Path.Combine(output, "2001.02.03")));
                // Originals stay in place unless deletion is asked for.
                Assert.True(File.Exists(photos.In("a.jpg")));
                Assert.Contains("Copy To :\t" + Path.Combine(folder, "2010.03.05 - Trip - 04.jpg"), log);

                dates[March5].SetTitle(string.Empty);
                // With the title cleared and pattern 1, the folder and file carry only the day, as
                // in "2010.03.05 - 01.jpg".
                parameters.OutputFileFormat.SelectedPattern = 1;
                DirectoryEngine.GenerateImages(parameters, dates, new Postback());
                Assert.True(File.Exists(Path.Combine(output, "2010.03.05", "2010.03.05 - 01.jpg")));
            }
        }

        [Fact]
        public void OrganizeKeepsNamesWhenAskedAndDeletesOriginals()
        {
            using (PhotoFolder photos = new PhotoFolder("sub"))
            {
                string output = photos.In("out");
                File.Copy(photos.In("a.jpg"), photos.In(Path.Combine("sub", "a.jpg")));
                DateTimeCollection dates = DirectoryEngine.GenerateDates(photos.Path, "*.jpg", true, new Postback());
                ImageParameters parameters = new ImageParameters();
                parameters.Directory = photos.Path;
                parameters.OutputDirectory = output;
                parameters.RenameFilesByDate = false;
                // Originals keep their names and are deleted after copying.
                parameters.DeleteOriginalFileAfterCopy = true;

                DirectoryEngine.GenerateImages(parameters, dates, new Postback());

                Assert.True(File.Exists(Path.Combine(output, "2010.03.05", "a.jpg")));
                // The second a.jpg, from sub, collides with the first and gets " (2)" before its
                // extension.
                Assert.True(File.Exists(Path.Combine(output, "2010.03.05", "a (2).jpg")));
                Assert.True(File.Exists(Path.Combine(output, "2010.03.05", "b.jpg")));
                Assert.True(File.Exists(Path.Combine(output, "2001.02.03", "plain.jpg")));
                // Only the top folder's files are checked. The out folder is a directory, so
                // GetFiles does not list it.
                Assert.Empty(Directory.GetFiles(photos.Path));
            }
        }

        [Fact]
        public void OrganizeWithoutDayFoldersUsesTheSelectedDateFormatBesideTheOriginals()
        {
            using (PhotoFolder photos = new PhotoFolder())
            {
                DateTimeCollection dates = DirectoryEngine.GenerateDates(photos.Path, "*.jpg", false, new Postback());
                ImageParameters parameters = new ImageParameters();
                parameters.Directory = photos.Path;
                parameters.Filter = string.Empty;
                // With no OutputDirectory and no day folders, the copies land beside the originals
                // in photos.Path.
                parameters.CreateDirectoryByDate = false;
                // Date format pattern 2 writes the day with dashes, and the default number width
                // here is three digits.
                parameters.OutputDateFormat.SelectedPattern = 2;

                DirectoryEngine.GenerateImages(parameters, dates, new Postback());

                Assert.True(File.Exists(photos.In("2010-03-05 - 002.jpg")));
                Assert.True(File.Exists(photos.In("2001-02-03 - 001.jpg")));
                Assert.Empty(Directory.GetDirectories(photos.Path));
            }
        }
    }
}
