/*
 * Loads drop lists from XML and draws a random card ID from one list. Each Drop has an ID and up
 * to 35 numbered card attributes, and all of them share one list. Each numbered setter appends a
 * nonzero value to Drop_Cards, and each getter reads back by position, so the list is the real
 * storage rather than the attribute names. Drops is the root wrapper whose Drop elements fill
 * DataList, and each Drop exposes Drop_id as its int Key.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Random = UnityEngine.Random;

/// <summary>
/// ドロップリスト
/// </summary>
public class Drop : IData<int>
{
    /// <summary>
    /// Backing store for every Drop_CardNNN property and the pool GenCardID draws from. It is
    /// created here so that setters called during deserialization can append to it at once. Its
    /// order is the order in which the setters ran, with zeros left out.
    /// </summary>
    public List<int> Drop_Cards = new List<int>();

    /// <summary>
    /// ドロップリストID
    /// </summary>
    [XmlAttribute]
    public int Drop_id { get; set; }
    /// <summary>
    /// The getter returns the list entry at this property's position, or 0 when the list is
    /// shorter. The setter ignores 0 and otherwise appends, whatever the property's number. So with
    /// Card001=5, Card002=0 and Card003=7 the list is [5, 7], Drop_Card002 then reads 7 and
    /// Drop_Card003 reads 0. Setting a property a second time appends a second entry rather than
    /// replacing the first.
    /// </summary>
    [XmlAttribute]
    public int Drop_Card001 { get { return Drop_Cards.Count > 0 ? Drop_Cards[0] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    /// <summary>
    /// Same append-on-set pattern. Position 1 here only means the second nonzero value that was
    /// set.
    /// </summary>
    [XmlAttribute]
    public int Drop_Card002 { get { return Drop_Cards.Count > 1 ? Drop_Cards[1] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card003 { get { return Drop_Cards.Count > 2 ? Drop_Cards[2] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card004 { get { return Drop_Cards.Count > 3 ? Drop_Cards[3] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card005 { get { return Drop_Cards.Count > 4 ? Drop_Cards[4] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card006 { get { return Drop_Cards.Count > 5 ? Drop_Cards[5] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card007 { get { return Drop_Cards.Count > 6 ? Drop_Cards[6] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card008 { get { return Drop_Cards.Count > 7 ? Drop_Cards[7] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card009 { get { return Drop_Cards.Count > 8 ? Drop_Cards[8] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card010 { get { return Drop_Cards.Count > 9 ? Drop_Cards[9] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card011 { get { return Drop_Cards.Count > 10 ? Drop_Cards[10] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card012 { get { return Drop_Cards.Count > 11 ? Drop_Cards[11] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card013 { get { return Drop_Cards.Count > 12 ? Drop_Cards[12] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card014 { get { return Drop_Cards.Count > 13 ? Drop_Cards[13] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card015 { get { return Drop_Cards.Count > 14 ? Drop_Cards[14] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card016 { get { return Drop_Cards.Count > 15 ? Drop_Cards[15] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card017 { get { return Drop_Cards.Count > 16 ? Drop_Cards[16] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card018 { get { return Drop_Cards.Count > 17 ? Drop_Cards[17] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card019 { get { return Drop_Cards.Count > 18 ? Drop_Cards[18] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card020 { get { return Drop_Cards.Count > 19 ? Drop_Cards[19] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card021 { get { return Drop_Cards.Count > 20 ? Drop_Cards[20] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card022 { get { return Drop_Cards.Count > 21 ? Drop_Cards[21] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card023 { get { return Drop_Cards.Count > 22 ? Drop_Cards[22] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card024 { get { return Drop_Cards.Count > 23 ? Drop_Cards[23] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card025 { get { return Drop_Cards.Count > 24 ? Drop_Cards[24] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card026 { get { return Drop_Cards.Count > 25 ? Drop_Cards[25] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card027 { get { return Drop_Cards.Count > 26 ? Drop_Cards[26] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card028 { get { return Drop_Cards.Count > 27 ? Drop_Cards[27] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card029 { get { return Drop_Cards.Count > 28 ? Drop_Cards[28] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card030 { get { return Drop_Cards.Count > 29 ? Drop_Cards[29] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card031 { get { return Drop_Cards.Count > 30 ? Drop_Cards[30] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card032 { get { return Drop_Cards.Count > 31 ? Drop_Cards[31] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card033 { get { return Drop_Cards.Count > 32 ? Drop_Cards[32] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    [XmlAttribute]
    public int Drop_Card034 { get { return Drop_Cards.Count > 33 ? Drop_Cards[33] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }
    /// <summary>
    /// The last numbered property. Only the first 35 list entries can be seen through these
    /// properties, but GenCardID draws from the whole list however long it grows.
    /// </summary>
    [XmlAttribute]
    public int Drop_Card035 { get { return Drop_Cards.Count > 34 ? Drop_Cards[34] : 0; } set { if (value != 0) { Drop_Cards.Add(value); } } }

    /// <summary>
    /// ランダムで味方のカードIDを生成する
    /// </summary>
    public int GenCardID()
    {
        // Picks an index uniformly with UnityEngine.Random.Range, whose int overload excludes the
        // upper bound, so every index from 0 to Count-1 can come up. Duplicate IDs weight the
        // draw: for [5, 5, 7], card 5 comes back two times in three. It needs at least one card,
        // because on an empty list the indexer has no element to return and throws.
        return Drop_Cards[Random.Range(0, Drop_Cards.Count)];
    }

    /// <summary>
    /// Satisfies IData&lt;int&gt; with the drop list ID. It has no setter, so XmlSerializer neither
    /// writes nor reads it as an attribute.
    /// </summary>
    public int Key
    {
        get { return Drop_id; }
    }
}

/// <summary>
/// ドロップリスト表
/// </summary>
public class Drops : IDataList<Drop, int>
{
    /// <summary>
    /// Each Drop child element under the root becomes one Drop in DataList, in document order.
    /// </summary>
    [XmlElement("Drop")]
    public List<Drop> DataList { get; set; }
}
