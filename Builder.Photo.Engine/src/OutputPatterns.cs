/*
 * Holds file-name templates in two parallel lists: full ones that contain [Title] and, at the same
 * index, reduced ones without it, used when a photo has no title. GenerateFileName fills in
 * [Date], [Number], [Extension] and [Title] with String.Replace, so text outside the brackets is
 * kept as written.
 */
using System;

namespace Builder.Photo.Engine
{
    public class OutputPatterns
    {
        private System.Collections.ArrayList _Patterns;
        private System.Collections.ArrayList _PatternsReduced;
        private int _SelectedPattern;

        public OutputPatterns ()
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

        private void GeneratePatterns()
        {
            _Patterns = new System.Collections.ArrayList();
            _PatternsReduced = new System.Collections.ArrayList();

            // Both reduced entries are the same, so with an empty title either choice gives
            // "[Date] - [Number].[Extension]". The two lists must grow together to keep their
            // indexes paired.
            _Patterns.Add("[Date] - [Title] - [Number].[Extension]");
            _Patterns.Add("[Title] - [Date] - [Number].[Extension]");
            _PatternsReduced.Add("[Date] - [Number].[Extension]");
            _PatternsReduced.Add("[Date] - [Number].[Extension]");
        }

    }
}
