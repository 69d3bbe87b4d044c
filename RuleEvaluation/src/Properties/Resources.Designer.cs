//------------------------------------------------------------------------------
// Strongly-typed resource class of RuleEvaluation (the part shipped none; the callers fix
// the names; Resources.resx is made by build/ResxGen from the comments below).
//------------------------------------------------------------------------------

namespace RuleEvaluation.Properties {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RuleEvaluation.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ignore this event.
        /// </summary>
        internal static string IgnoreThisEvent {
            get {
                return ResourceManager.GetString("IgnoreThisEvent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default actions.
        /// </summary>
        internal static string DefaultActionProfile {
            get {
                return ResourceManager.GetString("DefaultActionProfile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rule evaluation failed: {0}.
        /// </summary>
        internal static string FailedReadingRegistryEntry {
            get {
                return ResourceManager.GetString("FailedReadingRegistryEntry", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The extended tags could not be read from the database. Click here to check the database settings..
        /// </summary>
        internal static string CouldNotReadExtendedTagsFromDatabase {
            get {
                return ResourceManager.GetString("CouldNotReadExtendedTagsFromDatabase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The rule evaluation page could not be initialized..
        /// </summary>
        internal static string FailedToInitializeControl {
            get {
                return ResourceManager.GetString("FailedToInitializeControl", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to \toolcfg_helpTopics.xml.
        /// </summary>
        internal static string ExtendedTagHelpConfigFilePath {
            get {
                return ResourceManager.GetString("ExtendedTagHelpConfigFilePath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to toolcfg_rulescolumns.xml.
        /// </summary>
        internal static string ExtendedTagColumnsConfigFilePath {
            get {
                return ResourceManager.GetString("ExtendedTagColumnsConfigFilePath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove field.
        /// </summary>
        internal static string ExtendedTagRemoveField {
            get {
                return ResourceManager.GetString("ExtendedTagRemoveField", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove fields.
        /// </summary>
        internal static string ExtendedTagRemoveFields {
            get {
                return ResourceManager.GetString("ExtendedTagRemoveFields", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;Add SNMP OID...&gt;.
        /// </summary>
        internal static string ExtendedTagSnmpFirstComboBoxItemText {
            get {
                return ResourceManager.GetString("ExtendedTagSnmpFirstComboBoxItemText", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap SearchWindowsItems {
            get {
                object obj = ResourceManager.GetObject("SearchWindowsItems", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SearchW3CItems {
            get {
                object obj = ResourceManager.GetObject("SearchW3CItems", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SearchSyslogItems {
            get {
                object obj = ResourceManager.GetObject("SearchSyslogItems", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SearchSnmpItems {
            get {
                object obj = ResourceManager.GetObject("SearchSnmpItems", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SearchSqlItems {
            get {
                object obj = ResourceManager.GetObject("SearchSqlItems", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
