/*
 * Groups photos by calendar day. DateTimeItem objects are kept both in insertion order, for access
 * by index, and in a hashtable keyed by the day, so a lookup by DateTime ignores the time of day.
 * GenerateDates fills the collection through HasItem, Add and the date indexer. GenerateImages
 * walks it by index and uses ToProcessCount as its progress total.
 */
using System;

namespace Builder.Photo.Engine
{
    public class DateTimeCollection
    {
        private System.Collections.ArrayList _Items;
        private System.Collections.Hashtable _ItemsHash;

        public DateTimeCollection()
        {
            _Items = new System.Collections.ArrayList();
            _ItemsHash = new System.Collections.Hashtable();
        }

        public virtual DateTimeItem this[int Index]
        {
            get
            {
                return (DateTimeItem)_Items[Index];
            }
        }

        public virtual DateTimeItem this[DateTime Date]
        {
            get
            {
                // An unknown day returns null rather than throwing, so callers can test the result
                // or call HasItem first.
                string Hash = GenerateHash(Date);
                if (_ItemsHash.ContainsKey(Hash) == false)
                {
                    return null;
                }
                else
                {
                    return (DateTimeItem)_ItemsHash[Hash];
                }
            }
        }

        public int Count
        {
            get
            {
                return _Items.Count;
            }
        }

        /// <summary>
        /// Sums photo counts only over days whose UseDate is set. For days holding 3 and 2 photos
        /// with the second switched off, the result is 3.
        /// </summary>
        public int ToProcessCount
        {
            get
            {
                int Count = 0;

                for( int i=0; i < _Items.Count; i++)
                {
                    DateTimeItem Item = (DateTimeItem)_Items[i];
                    Count += Item.UseDate == true ? Item.Count : 0;
                }

                return Count;
            }
        }

        /// <summary>
        /// Hashtable.Add throws for a key that is already present, so callers check HasItem first,
        /// as GenerateDates does.
        /// </summary>
        public void Add(DateTimeItem Item)
        {
            _Items.Add(Item);

            string Hash = GenerateHash(Item.Date);
            _ItemsHash.Add(Hash, Item);
        }

        public void Clear()
        {
            _Items.Clear();
            _ItemsHash.Clear();
        }

        public bool HasItem(DateTime date)
        {
            return _ItemsHash.ContainsKey( GenerateHash( date ) );
        }

        private string GenerateHash(DateTime date)
        {
            return date.ToString("yyyyMMdd");
        }                

    }
}
