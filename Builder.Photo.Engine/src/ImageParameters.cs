/*
 * Settings for one GenerateImages run. The constructor turns date folders and renaming on, keeps
 * the originals, sets the filter to "*.jpg" and the number width to 3, and selects the first date
 * and file patterns. The output folder falls back to the source folder while it is unset.
 */
namespace Builder.Photo.Engine
{
    public class ImageParameters
    {
        private bool _CreateDirectoryByDate;
        private bool _DeleteOriginalFileAfterCopy;
        private string _Directory;
        private string _Filter;
        /// <summary>
        /// Width that the file number is zero-padded to; with 3, the number 7 becomes "007".
        /// </summary>
        private int _NumberOfItems;
        private string _OutputDirectory;
        /// <summary>
        /// The pattern objects are shared references, so setting SelectedPattern on them picks the
        /// formats GenerateImages uses.
        /// </summary>
        private DatePatterns _OutputDateFormat;
        private OutputPatterns _OutputFileFormat;
        /// <summary>
        /// When false, copied files keep their source names and get a number only when the name is
        /// taken.
        /// </summary>
        private bool _RenameFilesByDate;

        public ImageParameters()
        {
            _CreateDirectoryByDate = true;
            _DeleteOriginalFileAfterCopy = false;
            _Directory = string.Empty; 
            _Filter = "*.jpg";
            _NumberOfItems = 3;
            _OutputDirectory = string.Empty;
            _OutputDateFormat = new DatePatterns();
            _OutputFileFormat = new OutputPatterns();
            _RenameFilesByDate = true;
        }

        public bool CreateDirectoryByDate
        {
            get
            {
                return _CreateDirectoryByDate;
            }
            set
            {
                _CreateDirectoryByDate = value;
            }
        }

        public bool DeleteOriginalFileAfterCopy
        {
            get
            {
                return _DeleteOriginalFileAfterCopy;
            }
            set
            {
                _DeleteOriginalFileAfterCopy = value;
            }
        }

        public string Directory
        {
            get
            {
                return _Directory;
            }
            set
            {
                _Directory = value;
            }
        }

        public string Filter
        {
            get
            {
                return _Filter;
            }
            set
            {
                // A null or empty value is stored as "*.*", so the stored filter is never null or
                // empty after a set.
                if (value == null || value == string.Empty)
                {
                    _Filter = "*.*";
                    return;
                }

                _Filter = value;
            }
        }

        public int NumberOfItems
        {
            get
            {
                return _NumberOfItems;
            }
            set
            {
                _NumberOfItems = value;
            }
        }

        public string OutputDirectory
        {
            get
            {
                // Falls back to Directory while unset. Setting the property, as GenerateImages
                // does when it appends a separator, stores a value, and the fallback then stops
                // applying.
                if (_OutputDirectory == string.Empty)
                {
                    return _Directory;
                }
                else
                {
                    return _OutputDirectory;
                }
            }
            set
            {
                _OutputDirectory = value;
            }
        }

        public DatePatterns OutputDateFormat
        {
            get
            {
                return _OutputDateFormat;
            }
            set
            {
                _OutputDateFormat= value;
            }
        }

        public OutputPatterns OutputFileFormat
        {
            get
            {
                return _OutputFileFormat;
            }
            set
            {
                _OutputFileFormat = value;
            }
        }

        public bool RenameFilesByDate
        {
            get
            {
                return _RenameFilesByDate;
            }
            set
            {
                _RenameFilesByDate = value;
            }
        }

    }
}
