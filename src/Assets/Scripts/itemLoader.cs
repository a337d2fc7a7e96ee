/*
 * Turns a level description into a board by splitting a pipe-separated string and passing it to
 * GridCreator.CreateGrid, after MatchManager clears the old board. The string comes from
 * ReadJson's LevelFromPHP, from an XML resource whose items pair a name with a description, or,
 * for a blank board, from the row and column text boxes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml.Serialization;

public class Item
{
    [XmlAttribute("name")]
    public string name;
    [XmlAttribute("description")]
    public string description;
}

[XmlRoot("ItemCollection")]
public class ItemContainer
{
    [XmlArray("Items")]
    [XmlArrayItem("Item")]
    public List<Item> items = new List<Item>();

    /// <summary>
    /// Throws NullReferenceException if no TextAsset exists at path under Resources; the XML needs
    /// an ItemCollection root holding Items whose entries carry name and description attributes.
    /// </summary>
    public static ItemContainer Load(string path)
    {
        TextAsset _xml = Resources.Load<TextAsset>(path);

        XmlSerializer serializer = new XmlSerializer(typeof(ItemContainer));

        StringReader reader = new StringReader(_xml.text);

        ItemContainer container = serializer.Deserialize(reader) as ItemContainer;

        reader.Close();

        return container;
    }
}

public class itemLoader : MonoBehaviour
{
    public const string path = "items";
    public int LeveltoLload;
    public Text ColumnsAmount;
    public Text RowsAmount;

    public string temporal = string.Empty;
    // Use this for initialization

    void Start()
    {

    }

    public void CallLoad(Text txt)
    {
        StartCoroutine(LevelLoadJson(int.Parse(txt.text)));
    }

    public IEnumerator LevelLoadJson(int xlevel)
    {
        
        StartCoroutine(ReadJson.RJsonInstance.GetDataValue("Level" + xlevel));
        // Waits for this fetch to finish before LevelFromPHP is read.
        yield return ReadJson.RJsonInstance.GetDataValue("Level" + xlevel);
        if (string.IsNullOrEmpty(ReadJson.RJsonInstance.LevelFromPHP))
        {
            yield break; //no hay nivel: el tablero queda como estaba
        }
        string[] arrDescription = ReadJson.RJsonInstance.LevelFromPHP.Split('|');
        yield return arrDescription;
        MatchManager.mmInstance.DeleteAll();
        GridCreator.gcInstance.CreateGrid(arrDescription);
    }

    public void LevelLoad(int xLeveltoLload)
    {
        ItemContainer container = ItemContainer.Load(path);

        string key = "Level" + xLeveltoLload;

        // Every item whose name matches exactly rebuilds the board; no match leaves it as it is.
        foreach (Item item in container.items)
        {
            if (System.String.Equals(item.name, key))
            {
                string[] arrDescription = item.description.Split('|');
                MatchManager.mmInstance.DeleteAll();
                GridCreator.gcInstance.CreateGrid(arrDescription);
            }
        }
    }

    public void BTNCREATE()
    {
        string temp = RowsAmount.text + '|' + ColumnsAmount.text;
        for (int i = 0; i < (int.Parse(ColumnsAmount.text) * int.Parse(RowsAmount.text)); i++)
        {
            // Each cell gets piece 6 at rotation 0; 2 rows and 3 columns give 2|3 followed by six
            // 6|0 pairs.
            temp += "|6|0";
        }

        string[] tempArray = temp.Split('|');

        GridCreator.gcInstance.CreateGrid(tempArray);
    }


}
