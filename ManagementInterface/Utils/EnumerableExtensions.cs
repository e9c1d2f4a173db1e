/*
 * Small LINQ and Rx helpers: one wraps a single value in a one-item sequence, and two replace null
 * items in a sequence or an observable with a fallback value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace ManagementInterface.Utils;
public static class EnumerableExtensions
{
    /// <summary>
    /// This is a lazy iterator; for example, 5.Yield() produces a sequence holding only 5.
    /// </summary>
    public static IEnumerable<T> Yield<T>(this T value)
    {
        yield return value;
    }

    public static IEnumerable<T> WhenNull<T>(this IEnumerable<T> source, T value)
    {
        // For non-nullable value types x is never null, so every item passes through unchanged.
        return source.Select(x => x is not null ? x : value);
    }

    public static IObservable<T> WhenNull<T>(this IObservable<T> source, T value)
    {
        return source.Select(x => x is not null ? x : value);
    }
}
