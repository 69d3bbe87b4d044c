/*
 * Marker attribute, at most one per class, carrying no data.
 */
using System;

namespace CalvaTro
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PagePartAttribute : System.Attribute
    {
        public PagePartAttribute()
        {
        }
    }
}
