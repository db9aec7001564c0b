/*
 * Copies a range of an array into a new array, with start included and end excluded.
 */
using UnityEngine;

public static class ArrayExtensions
{
    public static T[] Slice<T>(this T[] source, int start, int end)
    {
        // Handles negative ends.
        if (end < 0)
        {
            // A negative end counts from the back. For length 5, Slice(1, -1) gives end 4, so
            // three elements are copied from index 1.
            end = source.Length + end;
        }

        int len = end - start;

        // Return new array.
        T[] res = new T[len];
        for (int i = 0; i < len; i++)
        {
            res[i] = source[i + start];
        }
        return res;
    }
}
