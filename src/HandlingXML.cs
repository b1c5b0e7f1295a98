/*
 * Loads a text resource as XML and returns, in document order, the text of each item element found
 * under any element named xmlPath.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Linq;

public class HandlingXML
{
    public static List<string> ReadFromResources(string fileName, string xmlPath)
    {
        string _text = Resources.Load(fileName).ToString();

        List<string> items = new List<string>();
        XDocument xmlText = XDocument.Parse(_text);

        IEnumerable<XElement> _elements = xmlText.Descendants(xmlPath).Descendants("item");
        foreach (XElement _element in _elements) {
            items.Add(_element.Value);
        }
            
        return items;
    }
}
