// Stand-in for Boo.Lang (the Boo runtime that UnityScript compiles against): the callable interface,
// the generator base classes of the compiled coroutines, and the DuckTyped marker.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    public interface ICallable
    {
        object Call(object[] args);
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DuckTypedAttribute : Attribute
    {
    }

    // A compiled generator: GetEnumerator() hands out a fresh enumerator over the generator's arguments.
    [Serializable]
    public abstract class GenericGenerator<T> : IEnumerable<T>
    {
        public abstract IEnumerator<T> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    // The state machine of a compiled generator. MoveNext() (written by the subclass) switches on _state;
    // Yield(state, value) and YieldDefault(state) store the state to resume at and the current value and
    // return true; MoveNext returns false when the generator has finished (at once for an empty generator, whose
    // subclass writes none).
    [Serializable]
    public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>, IEnumerator
    {
        protected int _state;

        protected T _current;

        public T Current
        {
            get { return _current; }
        }

        object IEnumerator.Current
        {
            get { return _current; }
        }

        /// <summary>
        /// Boo declares MoveNext abstract; here it has a body that returns false, so a subclass
        /// that leaves it out still compiles and yields nothing.
        /// </summary>
        public virtual bool MoveNext()
        {
            return false;
        }

        protected bool Yield(int state, T value)
        {
            _state = state;
            _current = value;
            return true;
        }

        protected bool YieldDefault(int state)
        {
            _state = state;
            _current = default(T);
            return true;
        }

        // A generator cannot be rewound (its locals live in fields), as in Boo and C# iterators.
        public void Reset()
        {
            throw new NotSupportedException("A generator cannot be reset.");
        }

        public virtual void Dispose()
        {
            _current = default(T);
        }
    }
}
