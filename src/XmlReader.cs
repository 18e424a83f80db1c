using System.Collections.Generic;
using UnityEngine;
using System.Xml;

/// <summary>
/// Builds one dictionary per &lt;language&gt; element, mapping each child element's name to its
/// inner text.
/// </summary>
public class XmlReader : MonoBehaviour
{

    public TextAsset dictionary;
    public string languageName;
    public int currentLanguage;

    //Definisco i pulsanti ridondanti come NULL
    private string button1 = null, button2 = null;

    //Variabile che si occupera di portarmi dentro XML
    private Dictionary<string, string> obj;

    //Lista delle lingue
    private List<Dictionary<string, string>> languages = new List<Dictionary<string, string>>();

    // Use this for initialization
    void Awake()
    {
        Reader();
    }

    /// <summary>
    /// A repeated element name within one language makes Dictionary.Add throw, which stops loading.
    /// </summary>
    void Reader()
    {
        //Definisco una nuova variabile e cerco il file XML
        XmlDocument myXmlFile = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched while parsing.
        myXmlFile.XmlResolver = null;
        myXmlFile.LoadXml(dictionary.text);

        //Definisco una variabile che serve a creare una lista di nodi (dello stesso tipo) Dalla lingua
        XmlNodeList nodeList = myXmlFile.GetElementsByTagName("language");

        //Ciclo sulle lingue
        foreach (XmlNode node in nodeList)
        {
            //Definisco lista di nodi contenti tuta la lingua
            XmlNodeList list = node.ChildNodes;

            //Creo una nuovo variabile al quale aggiungere Nome parola e traduzione
            obj = new Dictionary<string, string>();

            //Ciclo interno alla stessa lista
            foreach (XmlNode item in list)
            {
                //Aggiungo un nodo inziale e finale (Nome_parola e "Hello")
                obj.Add(item.Name, item.InnerText);
            }

            //Infine Aggiungo la lingua completa
            languages.Add(obj);
        }
    }

    //Seleziono la lingua trovando il nome e scorrendo dentro lista
    private int GetLanguage(string mylanguage)
    {
        string myL = null;

        // A language is found by its "Name" child. The first match's index is returned, or -1.
        for(int i = 0; i < languages.Count; i++)
        {
            languages[i].TryGetValue("Name", out myL);
            
            //Se la lingua è giusta, la ritorno
            if(myL == mylanguage)
            {
                return i;
            }
        }

        return -1;

    }

    //Solo un metodo semplificato per riprendere le cose
    public string GetLanguageString(string language, string myString)
    {
        // The language argument only has to exist. The text comes from languages[currentLanguage],
        // and null is returned when the language or key is not found.
        if (GetLanguage(language) >= 0)
        {
            string s;
            languages[currentLanguage].TryGetValue(myString, out s);
            return s;
        }
        return null;
    }
}
