/*
 * Defines the XML-loaded position record, keyed by its expert-position value, and the Positions
 * list that holds it. positionH and positionW give the field position and index that
 * Character.GetPositionBonused matches, and the float columns hold per-stat values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class Position : IData<eChExpertPosition>
{
    [XmlAttribute]
    public eChExpertPosition position { get; set; }			    // 포지션전문가       
    [XmlAttribute]
	public eChPosition positionH { get; set; }              // 포지션
    [XmlAttribute]
    public int positionW { get; set; }                      // 음벽
    [XmlAttribute]
    public float ATK { get; set; }				            // 능력_공격
    [XmlAttribute]
    public float DEF { get; set; }				            // 능력_방어
    [XmlAttribute]
    public float HP { get; set; }					        // 능력_체력
    [XmlAttribute]
    public float MENTAL { get; set; }				        // 능력_정신
    [XmlAttribute]
    public float ORG { get; set; }				            // 능력_유기력
    [XmlAttribute]
    public float SPD { get; set; }				            // 능력_순발력
    [XmlAttribute]
    public float SWIFT { get; set; }				        // 능력_민첩성
    [XmlAttribute]
    public float COUNTER { get; set; }			            // 능력_반응속도   
    [XmlAttribute]
    public float PASS { get; set; }				            // 능력_패스       
    [XmlAttribute]
    public float STEAL { get; set; }			            // 능력_가로채기   

    public eChExpertPosition Key { get { return position; } }
}

public static class PositionExt
{
	private static Position	DummyPosition = new Position();

	/// <summary>
	/// Returns one shared all-default Position for null, so every null lookup sees the same object
	/// and any change made to it.
	/// </summary>
	public static Position GetSafeInstance( this Position pos )	
	{ 
		return (null == pos) ? DummyPosition : pos; 
	}
};



public class Positions : IDataList<Position, eChExpertPosition>
{
    /// <summary>
    /// Each Position child element becomes one list entry.
    /// </summary>
    [XmlElement("Position")]
    public List<Position> DataList { get; set; }        
}
