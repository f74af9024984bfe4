/*
 * Holds evolution records read from XML: an ID, up to four material IDs, a result and a cost, with
 * Evolutions as the list wrapper. The material attributes use an append-on-set pattern, so
 * Evol_Materials keeps only the nonzero materials, in the order they were set.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 進化
/// </summary>
public class Evolution : IData<int>
{
    /// <summary>
    /// Zeros are skipped, so Evol_Material2 reads the second nonzero material, which is not always
    /// the second attribute.
    /// </summary>
    public List<int> Evol_Materials = new List<int>();

    /// <summary>
    /// 進化ID
    /// </summary>
    [XmlAttribute]
    public int Evol_ID { get; set; }
    [XmlAttribute]
    public int Evol_Material1 { get { return Evol_Materials.Count > 0 ? Evol_Materials[0] : 0; } set { if (value != 0) { Evol_Materials.Add(value); } } }
    [XmlAttribute]
    public int Evol_Material2 { get { return Evol_Materials.Count > 1 ? Evol_Materials[1] : 0; } set { if (value != 0) { Evol_Materials.Add(value); } } }
    [XmlAttribute]
    public int Evol_Material3 { get { return Evol_Materials.Count > 2 ? Evol_Materials[2] : 0; } set { if (value != 0) { Evol_Materials.Add(value); } } }
    [XmlAttribute]
    public int Evol_Material4 { get { return Evol_Materials.Count > 3 ? Evol_Materials[3] : 0; } set { if (value != 0) { Evol_Materials.Add(value); } } }
    [XmlAttribute]
    public int Evol_Result { get; set; }
    [XmlAttribute]
    public int Evol_Cost { get; set; }

    public int Key
    {
        get { return Evol_ID; }
    }
}

/// <summary>
/// 進化表
/// </summary>
public class Evolutions : IDataList<Evolution, int>
{
    [XmlElement("Evolution")]
    public List<Evolution> DataList { get; set; }
}
