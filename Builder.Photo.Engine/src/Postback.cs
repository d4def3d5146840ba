/*
 * A mutable status text that DirectoryEngine overwrites with progress messages and resets to empty
 * when a run ends.
 */
namespace Builder.Photo.Engine
{
    public class Postback
    {
        private string _Status;

        public Postback()
        {
            _Status = string.Empty;
        }

        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
            }
        }

    }
}
