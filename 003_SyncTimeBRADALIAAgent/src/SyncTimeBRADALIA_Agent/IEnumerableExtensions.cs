/*
 * Runs an action on each item of a sequence in enumeration order; an exception from the action
 * ends the loop.
 */
using System;
using System.Collections.Generic;

namespace SyncTimeBRADALIA_Agent
{
    public static class IEnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
