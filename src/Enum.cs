/*
 * Caches an enum type's values in declaration order and maps each member to its position through a
 * dictionary keyed by its Int32 value. IndexOf builds that lookup on first call. ConvertTo uses
 * positions to map a member of one enum onto the matching member of another.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class Enum<T> where T : struct, IConvertible
    {
        static readonly T[] values = 
            Enum.GetValues(typeof(T)).Cast<T>().ToArray();

        /// <summary>
        /// Treats two members as equal when their Int32 values match, and orders them by that
        /// value.
        /// </summary>
        private class EnumComparer<T0> :
            IEqualityComparer<T0>, IComparer<T0> where T0 : struct, IConvertible
        {
            public bool Equals(T0 x, T0 y)
            {
                return x.ToInt32(null) == y.ToInt32(null);
            }

            public int GetHashCode(T0 x)
            {
                return x.ToInt32(null);
            }

            public int Compare(T0 x, T0 y)
            {
                return x.ToInt32(null).CompareTo(y.ToInt32(null));
            }
        }

        static IEqualityComparer<T> comparer;
        public static IEqualityComparer<T> Comparer
        {
            // Created lazily on first use and then shared by every lookup for this T.
            get { return (comparer == null) ? comparer = new EnumComparer<T>() : comparer; }
        }

        static Dictionary<T, int> lookup;
        public static int IndexOf(T value)
        {
            if (lookup == null)
            {
                int count = Count;
                lookup = new Dictionary<T, int>(count, Comparer);
                for (int i = 0; i < count; i++)
                {
                    // An enum with two names for one value makes Add throw here, since the
                    // comparer treats them as the same key.
                    lookup.Add(Enum<T>.values[i], i);
                }
            }
            // A value that is not a declared member throws KeyNotFoundException.
            return lookup[value];
        }

        /// <summary>
        /// Example: first at index 2, value at index 4 and toFirst at index 0 return TTo's member
        /// at index 2. An offset past TTo's members throws IndexOutOfRangeException.
        /// </summary>
        public static TTo ConvertTo<TTo>(T value, T first, TTo toFirst)
            where TTo : struct, IConvertible
        {
            var firstIdx = IndexOf(first);
            var toFirstIdx = Enum<TTo>.IndexOf(toFirst);
            return Enum<TTo>.Values[toFirstIdx + IndexOf(value) - firstIdx];
        }

        public static T[] Values { get { return Enum<T>.values; } }

        public static string[] Names { get { return Enum.GetNames(typeof(T)); } }

        public static int Count { get { return Enum<T>.values.Length; } }
    }
