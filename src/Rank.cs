/*
 * Holds player rank rows read from XML, keyed by the rank number itself, with their required
 * experience and caps. Ranks is the list wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class Rank : IData<int>
{
    /// <summary>
    /// An empty public constructor, which XmlSerializer needs in order to build each Rank.
    /// </summary>
    public Rank()
    {

    }

    /// <summary>
    /// ランクリストID
    /// </summary>
    [XmlAttribute]
    public int Pl_Rank { get; set; }
    [XmlAttribute]
    public int Pl_Req_Exp { get; set; }
    [XmlAttribute]
    public int Pl_Max_St { get; set; }
    [XmlAttribute]
    public int Pl_Max_Sp { get; set; }
    [XmlAttribute]
    public int Pl_Max_Friend { get; set; }
    [XmlAttribute]
    public int Pl_Max_Cost { get; set; }

    public int Key
    {
        get { return Pl_Rank; }
    }
}

/// <summary>
/// ランク表
/// </summary>
public class Ranks : IDataList<Rank, int>
{
    [XmlElement("Rank")]
    public List<Rank> DataList { get; set; }
}
