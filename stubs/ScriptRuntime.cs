// Stand-in for the script runtime's Array that JetController calls: UnityScript's Array. No
// registry serves it; written for this project from its callers.
using System.Collections;

namespace UnityScript.Lang
{
    // A growable list. Reading past either end gives null, and writing past the end grows it.
    public class Array : CollectionBase
    {
        public Array() { }

        public Array(int length)
        {
            for (int i = 0; i < length; i++) InnerList.Add(null);
        }

        public int length { get { return Count; } }

        public object this[int index]
        {
            get { return index >= 0 && index < Count ? InnerList[index] : null; }
            set
            {
                while (Count <= index) InnerList.Add(null);
                InnerList[index] = value;
            }
        }

        public int Push(object value)
        {
            InnerList.Add(value);
            return Count;
        }
    }
}
