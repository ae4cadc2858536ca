/*
 * Reads text assets from Resources. ParseJson maps one onto Levels with JsonUtility, and ParseXml
 * flattens an XML tree into one string by walking its elements depth first.
 */
using UnityEngine;
using System.Xml;

public class Deseriallizer
{
    private static Deseriallizer _instance;

    public static Deseriallizer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Deseriallizer();
            }
            return _instance;
        }
    }
    public Levels ParseJson(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(path);  //类似WWW

        return JsonUtility.FromJson<Levels>(asset.text);
    }
    public string ParseXml(string path)
    {
        string info = string.Empty;
        TextAsset asset = Resources.Load<TextAsset>(path);
        XmlDocument doc = new XmlDocument();
        // With no resolver set, external resources named in the document are not fetched.
        doc.XmlResolver = null;
        doc.LoadXml(asset.text);
        XmlElement root = doc.DocumentElement;
        Iterator(root, ref info);
        return info;
    }
    void Iterator(XmlElement root, ref string info)
    {
        if (root.HasChildNodes)
        {
            XmlNodeList nl = root.ChildNodes;
            foreach (XmlElement item in nl)
            {
                // Each child element adds its tag, two spaces and its name attribute, plus " =
                // value" when present, with no separator between entries: a x=1 element followed
                // by a b y element gives "a  x = 1b  y". The root itself is not written.
                info = info + item.Name + "  " + item.Attributes["name"].InnerText;
                if (item.HasAttribute("value"))
                {
                    info += " = " + item.Attributes["value"].InnerText;
                }

                Iterator(item, ref info);
            }
        }
    }
}
