/*
 * Reads one template from an XML file: the Template element with ID Basic under Templates.
 * GetProperty returns the text of a named child element of that template.
 */
using System;
using System.Windows.Forms;
using System.Xml;


namespace EventBrowserUtils.UI.Dialogs
{
    public class XMLParser
    {
        XmlNode nodeMain;
        private XmlDocument doc;
        private string pathFile = ""; 
        public XMLParser(string path)
        {
            try
            {
                pathFile = path;
                doc = new XmlDocument();
                doc.Load(pathFile);
                // If loading fails or there is no such element, nodeMain stays null.
                nodeMain = doc.SelectSingleNode("Templates/Template[@ID=\"Basic\"]");
            }
            catch (Exception exception)
            {
                LANDETROLog.LogException(exception);
            }
            LANDETROLog.LogInfo("Exiting...");
        }

        public string GetProperty(string name)
        {
            try
            {
                XmlNode node;
                node = nodeMain.SelectSingleNode(name);

                // Missing elements return an empty string. Any exception, including one from a
                // null nodeMain, is logged and also yields an empty string.
                if (node == null) return "";

                return node.InnerText;

            }
            catch (Exception exception)
            {
                LANDETROLog.LogException(exception);
            }
            return "";
        }
    }
}
