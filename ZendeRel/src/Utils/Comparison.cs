/*
 * Compares a key with an item of another type, as Find does.
 */
using System;

namespace ZendeRel.Utils
{
    public delegate int Comparison<K, T>(K item1, T item2);
}
