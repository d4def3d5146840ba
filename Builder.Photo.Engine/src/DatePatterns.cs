/*
 * Holds a fixed set of output date formats as two parallel lists: a readable label such as
 * "[Year]-[Month]-[Day]" and, at the same index, the DateTime custom format string that renders
 * it. SelectedPattern is an index into both lists, and GenerateImages reads the format at that
 * index to name day folders and files.
 */
using System;

namespace Builder.Photo.Engine
{
    public class DatePatterns
    {
        private System.Collections.ArrayList _Patterns;
        private System.Collections.ArrayList _PatternsReduced;
        /// <summary>
        /// Index into both lists. It is not range-checked here, so a value outside 0 to 3 fails
        /// only when a pattern is read through the ArrayList indexer.
        /// </summary>
        private int _SelectedPattern;

        public DatePatterns ()
        {
            GeneratePatterns();
            _SelectedPattern = 0;
        }

        public virtual string this[int Index]
        {
            get
            {
                return (string)_Patterns[Index];
            }
        }

        public int Count
        {
            get
            {
                return _Patterns.Count;
            }
        }

        public int SelectedPattern
        {
            get
            {
                return _SelectedPattern;
            }
            set
            {
                _SelectedPattern = value;
            }
        }

        public string GetPattern( int Index )
        {
            return (string)_Patterns[Index];
        }

        public string GetPatternReduced(int Index)
        {
            return (string)_PatternsReduced[Index];
        }

        /// <summary>
        /// Each label is added next to its format so both lists keep equal indexes; adding to only
        /// one list would shift every later pair.
        /// </summary>
        private void GeneratePatterns()
        {
            _Patterns = new System.Collections.ArrayList();
            _PatternsReduced = new System.Collections.ArrayList();

            _Patterns.Add("[Year].[Month].[Day]");
            _PatternsReduced.Add("yyyy.MM.dd");
            _Patterns.Add("[Month].[Day].[Year]");
            _PatternsReduced.Add("MM.dd.yyyy");
            _Patterns.Add("[Year]-[Month]-[Day]");
            _PatternsReduced.Add("yyyy-MM-dd");
            _Patterns.Add("[Month]-[Day]-[Year]");
            _PatternsReduced.Add("MM-dd-yyyy");
        }

    }
}
