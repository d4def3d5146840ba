/*
 * Represents one capture day and the photos taken on it. Its UseDate flag starts true, and
 * GenerateImages checks it to copy or skip every photo of the day.
 */
using System;

namespace Builder.Photo.Engine
{
    public class DateTimeItem
    {
        private DateTime _Date;
        private System.Collections.ArrayList _Items;
        private bool _UseDate;

        public DateTimeItem(DateTime Date)
        {
            _Date = Date;
            _Items = new System.Collections.ArrayList();
            _UseDate = true;
        }

        public DateTime Date
        {
            get
            {
                return _Date;
            }
        }

        public virtual DateTimePhoto this[int Index]
        {
            get
            {
                return (DateTimePhoto)_Items[Index];
            }
        }

        public void AddItem(DateTimePhoto PhotoItem)
        {
            _Items.Add(PhotoItem);
        }

        public int Count
        {
            get
            {
                return _Items.Count;
            }
        }

        public bool UseDate
        {
            get
            {
                return _UseDate;
            }
            set
            {
                _UseDate = value;
            }
        }

        /// <summary>
        /// Gives every photo of the day the same title, which GenerateImages appends to the day
        /// folder name and puts into file names.
        /// </summary>
        public void SetTitle(string Title)
        {
            for (int i = 0; i < _Items.Count; i++)
            {
                ((DateTimePhoto)_Items[i]).Title = Title;
            }
        }

        /// <summary>
        /// Moves the day and every photo in it to the new date. DateTimeCollection keeps the key it
        /// computed when the item was added, so a lookup by the new day returns null.
        /// </summary>
        public void UpdateDate( DateTime Date )
        {
            _Date = Date;

            for (int i = 0; i < _Items.Count; i++)
            {
                ((DateTimePhoto)_Items[i]).UpdateDate(Date);
            }
        }

    }
}
