using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using CalvaTro.Properties;

namespace CalvaTro.UI.ToolStrips
{
    /// <summary>
    /// Static class used to obtain property information about the current display driver and theme
    /// </summary>
    public static class DisplayInformation
    {
        #region Constants

        /// <summary>
        /// Theme file names matched against the file name part of the active theme path.
        /// </summary>
        private const string lunaFileName = "luna.msstyles";
        private const string lunaBlueColorScheme = "NormalColor";
        private const string lunaOliveColorScheme = "HomeStead";
        private const string lunaSilverColorScheme = "Metallic";

        private const string zuneFileName = "zune.msstyles";
        private const string royaleFileName = "royale.msstyles";
        private const string aeroFileName = "aero.msstyles";
        #endregion

        #region Static Properites

        /// <summary>
        /// Each thread holds its own copy. The static constructor fills it only on the thread that
        /// first touches the type, and the preference handler fills it on whichever thread raises
        /// the event.
        /// </summary>
        [ThreadStatic]
        private static string colorScheme;
        /// <summary>
        /// Gets the color scheme in use on the current display.
        /// </summary>
        public static string ColorScheme
        {
            get { return colorScheme; }
        } 
        #endregion
        #region Static fields

        private static volatile IColorTable colorTable;
        #endregion

        #region Static methods

        /// <summary>
        /// Class Constructor
        /// </summary>
        static DisplayInformation() 
        {
            // Any display preference change reloads the palette, because the handler ignores
            // e.Category.
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
            SetScheme();
        }

        /// <summary>
        /// Handles the user preference changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            SetScheme();
        }
        /// <summary>
        /// Gets the color table for the current display based on the current theme
        /// </summary>
        public static IColorTable ColorTable
        {
            // Returns the table shared by all threads, set by the most recent SetScheme call.
            get { return colorTable; }
        }

        /// <summary>
        /// Gets the current active theme parameters.
        /// </summary>
        /// <param name="pszThemeFileName">Buffer that receives the theme file name</param>
        /// <param name="dwMaxNameChars">Maximum number of characters that can be copied into pszThemeFileName</param>
        /// <param name="pszColorBuff">Buffer containing the resource filename of the current color</param>
        /// <param name="dwMaxColorChars">Maximum number of characters that can be copied into pszColorBuff</param>
        /// <param name="pszSizeBuff">Buffer containing the resource filename of the current size</param>
        /// <param name="cchMaxSizeChars">Maximum number of characters that can be copied into pszSizeBuff</param>
        /// <returns>The method returns one of the following values:
        ///    S_OK — successful completion
        ///    E_PROP_ID_UNSUPPORTED — visual styles are turned off in the current logon session, or visual styles are not supported on this system
        /// </returns>
        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern int GetCurrentThemeName(StringBuilder pszThemeFileName, int dwMaxNameChars, 
                                                     StringBuilder pszColorBuff, int dwMaxColorChars,
                                                     StringBuilder pszSizeBuff, int cchMaxSizeChars);

        /// <summary>
        /// Set the color table based on the current theme.
        /// </summary>
        private static void SetScheme()
        {
            // Without visual style support the theme name is never queried and the default table
            // is always used.
            if (VisualStyleRenderer.IsSupported)
            {

                // First detect any overall color scheme: home stead / metallic / NormalColor
                colorScheme = VisualStyleInformation.ColorScheme;

                // When the user has turned styles off, colorTable is reset to the default.
                if (VisualStyleInformation.IsEnabledByUser)
                {
                    // Display has a style defined and it is enabled.
                    StringBuilder path = new StringBuilder(512);
                    // Only the file name is needed, so the colour and size buffers are passed as
                    // null with zero length. The result code is ignored; if the call fails the
                    // buffer stays empty, Path.GetFileName gives an empty string, and the default
                    // table is chosen.
                    GetCurrentThemeName(path, path.Capacity, null, 0, null, 0);
                    string visualStylePath = path.ToString();

                    // Only the file part of the path is compared, ignoring case, so a path ending
                    // in Themes\Luna\Luna.msstyles matches luna.msstyles.
                    if (0 == string.Compare(lunaFileName, Path.GetFileName(visualStylePath), true))
                    {
                        // The colour scheme only selects a palette under luna. A null scheme
                        // compares unequal to every name and gets the default.
                        if (0 == string.Compare(colorScheme, lunaBlueColorScheme, true))
                        {
                            // Each reload builds a fresh table and only then replaces the field.
                            CustomColorTable kct = new CustomColorTable();
                            kct.Load(Resources.lunaBlueColorTable);
                            colorTable = kct;
                        }
                        else if (0 == string.Compare(colorScheme, lunaOliveColorScheme, true))
                        {
                            CustomColorTable kct = new CustomColorTable();
                            kct.Load(Resources.lunaOliveColorTable);
                            colorTable = kct;
                        }
                        else if (0 == string.Compare(colorScheme, lunaSilverColorScheme, true))
                        {
                            CustomColorTable kct = new CustomColorTable();
                            kct.Load(Resources.lunaSilverColorTable);
                            colorTable = kct;
                        }
                        else
                        {
                            // unknown color table, use the default
                            colorTable = new DefaultColorTable(); 
                        }
                    }
                    else if (0 == string.Compare(zuneFileName, Path.GetFileName(visualStylePath), true))
                    {
                        CustomColorTable kct = new CustomColorTable();
                        kct.Load(Resources.zuneColorTable);
                        colorTable = kct;
                    }
                    else if (0 == string.Compare(royaleFileName, Path.GetFileName(visualStylePath), true))
                    {
                        CustomColorTable kct = new CustomColorTable();
                        kct.Load(Resources.royaleColorTable);
                        colorTable = kct;
                    }
                    else if (0 == string.Compare(aeroFileName, Path.GetFileName(visualStylePath), true))
                    {
                        CustomColorTable kct = new CustomColorTable();
                        kct.Load(Resources.aeroColorTable);
                        colorTable = kct;
                    }
                    else
                    {
                        // unknown color table, fallback to default.
                        colorTable = new DefaultColorTable();
                    }
                }
                else
                {
                    // visual styles are disabled
                    colorTable = new DefaultColorTable();
                }
            }
            else
            {

                // visual styles are not supported, fallback to default.
                colorTable = new DefaultColorTable();
            }

        }
        #endregion
    }
}
