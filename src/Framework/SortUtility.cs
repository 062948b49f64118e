/*
 * Comparison for sorting transforms by name, ascending, by ordinal character codes.
 */
using UnityEngine;

public static class SortUtility
{
    public static int SortByNameUp(Transform a, Transform b)
    {
        return string.CompareOrdinal(a.name, b.name);
    }
}
