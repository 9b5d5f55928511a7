/*
 * Reads update settings from XML text: GetFiles parses the whole document for the file list, while
 * GetInfo streams to the first node with a given name and returns one attribute, empty when absent
 * or on parse error. Both set XmlResolver to null so external resources are not fetched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Lanmefen.CheckUpdate
{
    public class XmlHelper
    {
        public static List<string> GetFiles(string updateFileInfo)
        {
            List<string> filelist = new List<string>();            

            StringReader stringReader = new StringReader(updateFileInfo);
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(stringReader);

            // A missing AutoUpdater/UpdateFileList path throws NullReferenceException, and a child
            // that is not an element, such as a comment, fails the cast.
            foreach (XmlNode node in document.SelectSingleNode("AutoUpdater/UpdateFileList").ChildNodes)
            {
                XmlElement element = (XmlElement)node;
                filelist.Add(element.GetAttribute("FileName"));
            }

            return filelist;
        }

        public static string GetInfo(string Content ,string elemento, string atributo)
        {
            string retVal = string.Empty;

            try
            {
                // create xml from string content.
                XmlTextReader reader = new XmlTextReader(new StringReader(Content));
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    // Matches the first node of that name whether or not it has the attribute;
                    // later nodes are not checked.
                    if (reader.Name == elemento)
                    {
                        retVal = reader.GetAttribute(atributo) ?? string.Empty;
                        break;
                    }
                }

                reader.Close();
            }
            catch { }

            return retVal;
        }

        public static string GetTheLastUpdateTime(string fileContent)
        {
            return XmlHelper.GetInfo(fileContent, "UpdateTime", "Date");
        }

        public static string GetURL(string fileContent)
        {
            return XmlHelper.GetInfo(fileContent, "URLAddres", "URL");
        }

        public static string GetVersion(string fileContent)
        {
            return XmlHelper.GetInfo(fileContent, "Version", "Num");
        }
    }
}
