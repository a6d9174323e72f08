// Stand-in for UnityScript.Lang (the UnityScript runtime library): the `length` extension, the for-in
// enumeration helpers that compiled UnityScript loops call, and the global parseInt/parseFloat.
// (No UnityScript.Lang.Array: nothing uses it, and it would make `Array` ambiguous.)
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(this System.Array a)
        {
            return a.Length;
        }
    }

    public static class UnityRuntimeServices
    {
        public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();

        // for (x in obj): an enumerator is used as is; a list is walked by index so that a loop body
        // assigning the loop variable can write it back (Update); any other enumerable is enumerated.
        public static IEnumerator GetEnumerator(object obj)
        {
            if (obj == null)
            {
                return EmptyEnumerator;
            }
            IEnumerator enumerator = obj as IEnumerator;
            if (enumerator != null)
            {
                return enumerator;
            }
            IList list = obj as IList;
            if (list != null)
            {
                return new ListUpdateableEnumerator(list);
            }
            IEnumerable enumerable = obj as IEnumerable;
            if (enumerable != null)
            {
                return enumerable.GetEnumerator();
            }
            throw new ArgumentException("Cannot enumerate an object of type " + obj.GetType() + ".");
        }

        public static void Update(IEnumerator e, object newValue)
        {
            ListUpdateableEnumerator updateable = e as ListUpdateableEnumerator;
            if (updateable != null)
            {
                updateable.Update(newValue);
            }
        }

        private sealed class ListUpdateableEnumerator : IEnumerator
        {
            private readonly IList list;

            private int index = -1;

            private object current;

            public ListUpdateableEnumerator(IList list)
            {
                this.list = list;
            }

            public object Current
            {
                get { return current; }
            }

            public bool MoveNext()
            {
                index++;
                if (index >= list.Count)
                {
                    current = null;
                    return false;
                }
                current = list[index];
                return true;
            }

            public void Reset()
            {
                index = -1;
                current = null;
            }

            // Writes the loop variable back to the slot it came from, unless that slot has changed
            // meanwhile (the body removed or replaced items) or the value is unchanged.
            public void Update(object newValue)
            {
                if (Equals(newValue, current) || index < 0 || index >= list.Count || !Equals(list[index], current))
                {
                    return;
                }
                list[index] = newValue;
                current = newValue;
            }
        }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static float parseFloat(int value)
        {
            return value;
        }
    }
}
