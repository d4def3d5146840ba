/*
 * Scans a folder for images, dates each one and copies them into folders named by date.
 * GenerateDates reads each file's embedded capture time through GetDate, falls back to file times,
 * and groups the results into a DateTimeCollection. Between that call and GenerateImages, the days
 * of the same collection can be given titles or switched off through DateTimeItem. GenerateImages
 * then builds the target folder and a free file name for each photo of a used day, copies it, can
 * delete the source, and returns a text report. Both methods write progress into the shared
 * Postback and clear it when they finish.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace Builder.Photo.Engine
{
	public static class DirectoryEngine
	{
		/// <summary>
		/// Reads every matching file that opens as an image and groups it by capture day, in the
		/// order the file search returns files. Status is reset to empty at the end.
		/// </summary>
		public static DateTimeCollection GenerateDates(string directory, string filter, bool UseDeepDive, Postback Processing)
		{
            Processing.Status = "Processing Started";

            DateTimeCollection Response = new DateTimeCollection();

			if (!directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
				directory += Path.DirectorySeparatorChar;

            SearchOption _SearchOption = UseDeepDive == true ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

			string[] _FileNames = System.IO.Directory.GetFiles(directory, filter, _SearchOption);

            for (int Count = 0; Count < _FileNames.Length; Count++)
            {                
                // The count is 1-based, so the first of 40 files shows "Processing: 1 of 40
                // [name]", where the name is the text after the last separator.
                Processing.Status = "Processing: " + (Count + 1) + " of " + _FileNames.Length.ToString() + " [" + _FileNames[Count].Substring( _FileNames[Count].LastIndexOf(Path.DirectorySeparatorChar) + 1 ) + "]";
                
                // Opens each file as an image. A file that is not a readable image is left out, and
                // the scan goes on.
                DateTime DateFolder;
                try
                {
                    DateFolder = GetDate(_FileNames[Count]);
                }
                catch (OutOfMemoryException)
                {
                    continue;
                }

                // The first photo of a day creates its entry. Later photos of that day, even from
                // another subfolder, are added to the existing entry found by date.
                if (Response.HasItem(DateFolder) == false)
                {

                    DateTimeItem NewItem = new DateTimeItem(DateFolder);
                    Response.Add(NewItem);

                    DateTimePhoto PhotoItem = new DateTimePhoto(_FileNames[Count], string.Empty, DateFolder);
                    NewItem.AddItem(PhotoItem);
                }
                else
                {
                    DateTimePhoto PhotoItem = new DateTimePhoto(_FileNames[Count], string.Empty, DateFolder);
                    Response[DateFolder].AddItem(PhotoItem);
                }
            }

            Processing.Status = string.Empty;

            return Response;
		}

        /// <summary>
        /// Every photo, whether its day is used or not, gets a "File" line in the report; only
        /// photos of used days are copied, numbered in the progress text and followed by a blank
        /// line.
        /// </summary>
        public static string GenerateImages(ImageParameters Parameters, DateTimeCollection Dates, Postback Processing)
        {
			// The separator is written back into Parameters, so the caller's object keeps the
			// changed path.
			if (!Parameters.Directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
				Parameters.Directory += Path.DirectorySeparatorChar;

            string[] _Filtered = System.IO.Directory.GetFiles(Parameters.Directory, Parameters.Filter);

            System.Text.StringBuilder _Report = new System.Text.StringBuilder();

            int Count = 0;
            int TotalCount = Dates.ToProcessCount;

			for (int i=0; i < Dates.Count; i++)
			{
				for (int j=0; j < Dates[i].Count; j++)
				{
                    // Counts only photos of used days, the total that the progress shows.
                    if (Dates[i].UseDate == true)
                        Count++;

                    DateTimePhoto Image = Dates[i][j];

                    Processing.Status = "Organizing: " + Count.ToString() + "/" + TotalCount.ToString() + "[" + Image.FileName.Substring(Image.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1) + "]";

                    _Report.Append("File :\t" + Image.FileName + System.Environment.NewLine);

                    if (Dates[i].UseDate == true)
                    {
                        // FileDate names both the folder and the file. With the format
                        // "yyyy-MM-dd" it is a four-digit year, a two-digit month and a two-digit
                        // day joined by dashes.
                        string FileDate = Image.Date.ToString(Parameters.OutputDateFormat.GetPatternReduced(Parameters.OutputDateFormat.SelectedPattern));

                        _Report.Append("Date Created: " + FileDate + System.Environment.NewLine);

                        // This goes through the OutputDirectory property. When no output folder is
                        // set, the getter returns Directory, so this assignment stores Directory
                        // plus a separator as the output folder from then on.
                        if (!Parameters.OutputDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
                            Parameters.OutputDirectory += Path.DirectorySeparatorChar;

                        string FileTitle = Image.Title;

                        string NewFolder = GenerateDirectory(Parameters, FileDate, FileTitle);

                        // CreateDirectory also creates any missing parent folders, such as the
                        // output folder itself.
                        if (System.IO.Directory.Exists(NewFolder) == false)
                            System.IO.Directory.CreateDirectory(NewFolder);

                        string _SaveName;

                        if (Parameters.RenameFilesByDate == true)
                        {
                            // The extension is the text after the last dot, with its case kept, so
                            // "IMG.JPG" gives "JPG".
                            string[] FileParts = Image.FileName.Split('.');
                            string FileExtension = FileParts[FileParts.Length - 1];

                            // Numbering restarts at 1 for every photo and rises until the name is
                            // free. With width 3, the first photo of a day gets 001 and the next
                            // gets 002 once 001 exists, so numbers depend on the files already on
                            // disk, not on the photo's position.
                            int OutputCount = 1;
                            _SaveName = GenerateFileName(Parameters, NewFolder, FileTitle, FileDate, OutputCount, FileExtension);

                            while (System.IO.File.Exists(_SaveName))
                            {
                                OutputCount++;
                                _SaveName = GenerateFileName(Parameters, NewFolder, FileTitle, FileDate, OutputCount, FileExtension);
                            }
                        }
                        else
                        {
                            // The last piece after splitting on the separator is the bare file
                            // name.
                            string[] _Split = Image.FileName.Split(Path.DirectorySeparatorChar);

                            // Keeps the original name. When that name is taken, for example by a
                            // photo of the same name from another subfolder, a number is added
                            // before the extension, so nothing is overwritten.
                            _SaveName = NewFolder + _Split[_Split.Length - 1];                            

                            // OutputCount becomes 2 before the first retry, so the first
                            // alternative name is "name (2).ext".
                            int OutputCount = 1;
                            while (System.IO.File.Exists(_SaveName))
                            {
                                OutputCount++;
                                _SaveName = NewFolder + Path.GetFileNameWithoutExtension(Image.FileName) + " (" + OutputCount.ToString() + ")" + Path.GetExtension(Image.FileName);
                            }
                        }

                        // Overwrite is allowed, but both branches above chose a name that did not
                        // exist when it was checked.
                        System.IO.File.Copy(Image.FileName, _SaveName, true);

                        _Report.Append("Copy To :\t" + _SaveName + System.Environment.NewLine);

                        // The delete runs only after the copy returned. A failed delete is written
                        // to the report and the loop goes on.
                        if (Parameters.DeleteOriginalFileAfterCopy)
                        {
                            _Report.Append("Delete File :\t" + Image.FileName + System.Environment.NewLine);
                            try
                            {
                                System.IO.File.Delete(Image.FileName);
                            }
                            catch (Exception)
                            {
                                _Report.Append("Deleting File Failed. Another process has a lock on the file." + System.Environment.NewLine);
                            }
                        }
                        _Report.Append(System.Environment.NewLine);
                    }
                    else
                    {
                        // Count is not raised for skipped photos, so the text shows the number of
                        // the last used photo.
                        Processing.Status = "Skipping: " + Count.ToString() + "/" + TotalCount.ToString() + "[" + Image.FileName.Substring(Image.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1) + "]";
                    }
				}				
			}

            Processing.Status = "";
            return _Report.ToString();
        }

        /// <summary>
        /// int.Parse throws FormatException when the slice holds anything other than an integer,
        /// and Substring throws when the string is too short.
        /// </summary>
        private static int ConvertToInt(string ParseValue, int StartIndex, int Length)
        {
            return int.Parse(ParseValue.Substring(StartIndex, Length));
        }

        /// <summary>
        /// Expects the layout "yyyy:MM:dd HH:mm:ss", with fields at fixed offsets 0, 5, 8, 11, 14
        /// and 17 and the separators not checked. Milliseconds are set to 0, and the DateTime
        /// constructor throws for values out of range, such as month 13.
        /// </summary>
        private static DateTime ConvertDTOrigToDateTime(string DTOrig, string FileName)
        {
            // A camera whose clock was never set writes the date as zeros or blanks, so that
            // value falls back to the file times as well.
            if( DTOrig.Trim(' ', ':', '0') == string.Empty )
            {
                return GetCorrectDate(FileName);
            }

            return new DateTime (
                ConvertToInt( DTOrig, 0, 4 ),
                ConvertToInt( DTOrig, 5, 2 ),
                ConvertToInt( DTOrig, 8, 2 ),
                ConvertToInt( DTOrig, 11, 2 ),
                ConvertToInt( DTOrig, 14, 2 ),
                ConvertToInt( DTOrig, 17, 2 ),
                0 );
        }

        /// <summary>
        /// Returns the earlier of the last-write and creation times, and the last-write time when
        /// both are equal.
        /// </summary>
        private static DateTime GetCorrectDate(string FileName)
        {
            DateTime LastWrite = File.GetLastWriteTime(FileName);
            DateTime Created = File.GetCreationTime(FileName);

            if (LastWrite.CompareTo(Created) <= 0)
            {
                return LastWrite;
            }
            else
            {
                return Created;
            }
        }

		/// <summary>
		/// Decodes the tag's bytes as ASCII and drops the last byte, which for an ASCII tag is its
		/// terminating zero.
		/// </summary>
		private static string FormatTagAscii(PropertyItem propItem)
		{
			System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
			return encoding.GetString(propItem.Value, 0, propItem.Len-1);
		}

        /// <summary>
        /// Fills the reduced pattern, which has no [Title]. Index 7 with NumberOfItems 3 pads to
        /// "007", giving OutputDirectory + FileDate + " - 007.jpg" for the extension jpg. PadLeft
        /// never cuts, so 1234 stays four digits.
        /// </summary>
        private static string GenerateFileName(ImageParameters Parameters, string OutputDirectory, string FileDate, int Index, string Extension)
        {
            string FileFormat = Parameters.OutputFileFormat.GetPatternReduced(Parameters.OutputFileFormat.SelectedPattern);

            FileFormat = FileFormat.Replace("[Number]", Index.ToString().PadLeft(Parameters.NumberOfItems, '0'));
            FileFormat = FileFormat.Replace("[Date]", FileDate);
            FileFormat = FileFormat.Replace("[Extension]", Extension);

            return OutputDirectory + FileFormat;
        }

        /// <summary>
        /// Fills the full pattern at the same index. For "[Date] - [Title] - [Number].[Extension]"
        /// with the title Trip, index 1 and width 3, the name is FileDate + " - Trip - 001.jpg".
        /// </summary>
        private static string GenerateFileName(ImageParameters Parameters, string OutputDirectory, string Title, string FileDate, int Index, string Extension)
        {
            if (Title == string.Empty)
            {
                return GenerateFileName(Parameters, OutputDirectory, FileDate, Index, Extension);        // By Pass Title for empty title.
            }
            string FileFormat = Parameters.OutputFileFormat.GetPattern(Parameters.OutputFileFormat.SelectedPattern);

            FileFormat = FileFormat.Replace("[Title]", Title);
            FileFormat = FileFormat.Replace("[Number]", Index.ToString().PadLeft(Parameters.NumberOfItems, '0'));
            FileFormat = FileFormat.Replace("[Date]", FileDate);
            FileFormat = FileFormat.Replace("[Extension]", Extension);
            
            return OutputDirectory + FileFormat;
        }

        /// <summary>
        /// With date folders on, the folder for a day is OutputDirectory + FileDate, followed by "
        /// - Trip" when the title is Trip and then a separator. With date folders off and a title
        /// set, the suffix is appended straight after the output folder's trailing separator.
        /// </summary>
        private static string GenerateDirectory(ImageParameters Parameters, string FileDate, string Title)
        {            
            string Response;

            if (Parameters.CreateDirectoryByDate == true)
            {
                Response = Parameters.OutputDirectory + FileDate;
            }
            else
            {
                Response = Parameters.OutputDirectory;
            }

            if (Title != string.Empty)
            {
                Response += " - " + Title;
            }

            if (!Response.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                Response += Path.DirectorySeparatorChar;
            }

            return Response;
        }

		/// <summary>
		/// Opens the file as an image and looks for the tag 0x9003, which is the same id as the
		/// decimal 36867 passed to GetPropertyItem. Image.FromFile holds the file open until
		/// Dispose, so the image is disposed before either return, leaving the file free to be
		/// copied or deleted later.
		/// </summary>
		private static DateTime GetDate(string FileName)
		{
            System.Drawing.Image image = System.Drawing.Image.FromFile(FileName);
            
            int[] Ids = image.PropertyIdList;
			bool HasDate = false;
			for( int i=0; i < Ids.Length; i++)
			{
				if (Ids[i] == 0x9003)
				{
					HasDate = true;
					break;
				}
			}

            if (HasDate)
            {
                PropertyItem propItem = image.GetPropertyItem(36867);

                image.Dispose();
                image = null;

                return ConvertDTOrigToDateTime(FormatTagAscii(propItem), FileName);
            }
            else
            {
                image.Dispose();
                image = null;

                return GetCorrectDate(FileName);
            }
		}
	}
}
