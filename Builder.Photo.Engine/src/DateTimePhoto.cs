/*
 * Represents one source file with its capture date and a title; GenerateDates creates it with an
 * empty title, and DateTimeItem.SetTitle and UpdateDate change it later.
 */
using System;

namespace Builder.Photo.Engine
{
    public class DateTimePhoto
    {
        private DateTime _Date;
        private string _FileName;
        /// <summary>
        /// An empty title makes GenerateImages use the reduced file pattern and leave the day
        /// folder name without a suffix.
        /// </summary>
        private string _Title;

        public DateTimePhoto(string FileName, string Title, DateTime Date)
        {
            _FileName = FileName;
            _Title = Title;
            _Date = Date;
        }

        public DateTime Date
        {
            get
            {
                return _Date;
            }
        }

        public string FileName
        {
            get
            {
                return _FileName;
            }
        }

        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }

        public void UpdateDate( DateTime Date )
        {
            _Date = Date;
        }
    }
}
