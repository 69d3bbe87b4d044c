using System;

namespace CalvaTro
{
    /// <summary>
    /// Marks the page class of a plug-in; PluginLoaderService looks only for its presence.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PageAttribute : System.Attribute
    {
        public PageAttribute()
        {
        }

        public PageAttribute(Type pageHeaderType)
        {
        }

        public PageAttribute(string caption, string name, string category, string areaId, string description, string helpTopic, string icon)
        {
        }
    }
}
