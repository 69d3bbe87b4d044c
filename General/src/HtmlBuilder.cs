/*
 * Builds an HTML file from a template embedded in the assembly. The constructor reads the resource
 * as UTF-8 text, callers substitute placeholders with Replace, and SaveToFile blanks any leftover
 * placeholders before writing UTF-8, overwriting an existing file.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;

namespace General
{
    class HtmlBuilder
    {
        private string html;
        
        public HtmlBuilder()
        {
            LoadTemplate();
        }

        private void LoadTemplate()
        {
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("General.template.htm");
            byte[] htmlBufffer = new byte[stream.Length];
            stream.Read(htmlBufffer, 0, (int)stream.Length);
            html = Encoding.UTF8.GetString(htmlBufffer, 0, (int)stream.Length);
            stream.Close();
        }

        public void SaveToFile(string fileName)
        {
            ReplaceEmtyStrings();
            FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            byte[] htmlBufffer = Encoding.UTF8.GetBytes(html);
            stream.Write(htmlBufffer, 0, htmlBufffer.Length);
            stream.Close();
        }

        public void Replace(string existingString, string newString)
        {
            // Replaces every occurrence, not only the first.
            html = html.Replace(existingString, newString);
        }

        /// <summary>
        /// Replaces all unused strings with empty strings ("")
        /// </summary>
        private void ReplaceEmtyStrings()
        {
            // Clears String0 through String5 and stringnote, so any placeholder a caller did not
            // fill leaves no text behind.
            for (int i = 0; i < 6; i++)
            {
                Replace("String" + i, "");
            }
            Replace("stringnote", "");
        }
    }
}
