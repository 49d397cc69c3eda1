/*
 * Loads public calendar categories from an XML file: each Name attribute of a Category element
 * becomes a Category, and that element's Cal children fill its dictionary. GetPublicList finds the
 * names, builds a quoted XPath for each through ToXPathLiteral and hands it to
 * ProcessPublicCalendar. Any exception is logged, and the categories finished so far are returned.
 */
using System.Collections.Generic;
using System.Xml;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// The Category class 
    /// </summary>
    public class Category
    {
        public string Name;
        /// <summary>
        /// Maps each Cal element's first attribute value to its second.
        /// </summary>
        public Dictionary<string, string> Dic = new Dictionary<string, string>();
        public Category(string name)
        {
            this.Name = name;
        }
    }

    public class PublicCalendarList
    {
        public static List<Category> GetPublicList(string filename)
        {
            List<Category> categories = new List<Category>();
            try
            {

                XmlDocument doc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities that the file
                // references.
                doc.XmlResolver = null;
                doc.Load(filename);
                XmlNodeList nl = doc.SelectNodes("//Category/@Name");

                foreach (XmlNode n in nl)
                {
                    Category category = new Category(n.InnerText);

                    if (ProcessPublicCalendar(@"//Category[@Name=" + ToXPathLiteral(n.InnerText) + @"]/Cal", doc, category))
                    {
                        categories.Add(category);
                    }

                }

            }
            catch (System.Exception ex)
            {
                SysLog.AddLog("Get public calendars: " + ex.Message);
            }
            return categories;
        }

        /// <summary>
        /// Picks a quote style the value lacks: Work gives 'Work', It's gives "It's", and a'b"c,
        /// which holds both, gives concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (!value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        private static bool ProcessPublicCalendar(string xmlPath, XmlDocument xmlDoc, Category category)
        {

            XmlNodeList nl = xmlDoc.SelectNodes(xmlPath);
            foreach (XmlNode n in nl)
            {
                // Pairs are read by attribute position, not name. A repeated first value makes Add
                // throw, which ends the loop in GetPublicList and drops every remaining category.
                category.Dic.Add(n.Attributes[0].InnerText, n.Attributes[1].InnerText);
            }

            return true;
        }

    }
}
