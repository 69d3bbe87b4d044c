using System;
using System.Collections.Generic;

namespace EventBrowserUtils.Settings
{
    /// <summary>
    /// The interface for an Object that provides extended groups information.
    /// </summary>
    public interface IExtendedGroup
    {
        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        string FieldName { get; }

        /// <summary>
        /// Gets the list of tags.
        /// </summary>
        /// <param name="showCustomFields">If True displays the custom fields</param>
        /// <param name="showSecurityTags">If True displays the security tags</param>
        /// <param name="showVistaTags">If True displays the vista tags</param>
        /// <returns>List of tags</returns>
        List<ExtTag> GetExtendedGroup(bool showCustomFields, bool showSecurityTags, bool showVistaTags);
    }
}
