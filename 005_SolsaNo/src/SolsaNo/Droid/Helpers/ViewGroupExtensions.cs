/*
 * Walks a view tree depth-first and lazily yields each descendant of type T. A view group that
 * matches is yielded first and then searched in turn, so nested matches follow their parent. Each
 * level of depth adds a nested iterator.
 */
using System.Collections.Generic;
using Android.Views;

namespace SolsaNo.Droid.Helpers
{
    public static class ViewGroupExtensions
    {
        /// <summary>
        /// Every descendant of type T, at any depth, in layout order.
        /// </summary>
        public static IEnumerable<T> GetChildrenOfType<T>(this ViewGroup viewGroup) where T : View
        {
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                var child = viewGroup.GetChildAt(i);
                if (child is T match)
                    yield return match;
                if (child is ViewGroup group)
                {
                    foreach (var descendant in group.GetChildrenOfType<T>())
                        yield return descendant;
                }
            }
        }
    }
}
