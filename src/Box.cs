/*
 * Box holds one row of XML-serialized drop data: up to ten drop IDs with matching weights, exposed
 * as numbered attributes that read and write two parallel arrays. GenDropID turns a
 * caller-supplied random value in [0,1] into one drop ID by walking the weights as a running
 * total. Key returns Box_id so the row can be looked up by that id through IData<int>.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Box : IData<int>
{
    /// <summary>
    /// Number of drop slots; both arrays are sized by it and GenDropID loops over exactly this many
    /// entries, so it must match the ten numbered property pairs.
    /// </summary>
    public const int BoxDropKindCnt = 10;
    
    /// <summary>
    /// Box_Drops[i] pairs with Box_Drop_Pers[i]; the numbered attribute properties are how these
    /// arrays get filled from XML.
    /// </summary>
    public int[] Box_Drops = new int[BoxDropKindCnt];
    public float[] Box_Drop_Pers = new float[BoxDropKindCnt];
    
    [XmlAttribute]
    public int Box_id { get; set; }

    [XmlAttribute]
    public int Box_Min {    get; set; }
	
	[XmlAttribute]
	public int Box_Max { get; set; }
	
	[XmlAttribute]
	public int Box_Gate { get; set; }
	
	/// <summary>
	/// Each numbered property is a window onto one array index, so the XML attribute Box_DropN
	/// fills slot N-1 and Box_Drop_PerN fills its weight.
	/// </summary>
	[XmlAttribute]
	public int Box_Drop1 { get { return Box_Drops[0]; } set { Box_Drops[0] = value; } }
    [XmlAttribute]
    public float Box_Drop_Per1 { get { return Box_Drop_Pers[0]; } set { Box_Drop_Pers[0] = value; } }
 
	[XmlAttribute]
	public int Box_Drop2 { get { return Box_Drops[1]; } set { Box_Drops[1] = value; } }
    [XmlAttribute]
    public float Box_Drop_Per2 { get { return Box_Drop_Pers[1]; } set { Box_Drop_Pers[1] = value; } }

	[XmlAttribute]
	public int Box_Drop3 { get { return Box_Drops[2]; } set { Box_Drops[2] = value; } }
    [XmlAttribute]
    public float Box_Drop_Per3 { get { return Box_Drop_Pers[2]; } set { Box_Drop_Pers[2] = value; } }
	 
	[XmlAttribute]
	public int Box_Drop4 { get { return Box_Drops[3]; } set { Box_Drops[3] = value; } }
    [XmlAttribute]
    public float Box_Drop_Per4 { get { return Box_Drop_Pers[3]; } set { Box_Drop_Pers[3] = value; } }

	[XmlAttribute]
	public int Box_Drop5 { get { return Box_Drops[4]; } set { Box_Drops[4] = value; } }
    [XmlAttribute]
    public float Box_Drop_Per5 { get { return Box_Drop_Pers[4]; } set { Box_Drop_Pers[4] = value; } }

	[XmlAttribute]
	public int Box_Drop6 { get { return Box_Drops[5]; } set { Box_Drops[5] = value; } }
    [XmlAttribute]
    public float Box_Drop_Per6 { get { return Box_Drop_Pers[5]; } set { Box_Drop_Pers[5] = value; } }

	[XmlAttribute]
	public int Box_Drop7 { get { return Box_Drops[6]; } set { Box_Drops[6] = value; } }
    [XmlAttribute]
    public float Box_Drop_Per7 { get { return Box_Drop_Pers[6]; } set { Box_Drop_Pers[6] = value; } }

	[XmlAttribute]
	public int Box_Drop8 { get { return Box_Drops[7]; } set { Box_Drops[7] = value; } }
    [XmlAttribute]
    public float Box_Drop_Per8 { get { return Box_Drop_Pers[7]; } set { Box_Drop_Pers[7] = value; } }

	[XmlAttribute]
	public int Box_Drop9 { get { return Box_Drops[8]; } set { Box_Drops[8] = value; } }
    [XmlAttribute]
    public float Box_Drop_Per9 { get { return Box_Drop_Pers[8]; } set { Box_Drop_Pers[8] = value; } }

	[XmlAttribute]
	public int Box_Drop10 { get { return Box_Drops[9]; } set { Box_Drops[9] = value; } }
    [XmlAttribute]
    public float Box_Drop_Per10 { get { return Box_Drop_Pers[9]; } set { Box_Drop_Pers[9] = value; } }
    
    /// <summary>
    /// Returns the first drop whose running weight total reaches randomValue. Example: weights 0.2,
    /// 0.5, 0.3 and randomValue 0.6 give totals 0.2 then 0.7, so Box_Drops[1] is returned. A value
    /// exactly on a boundary goes to the earlier slot because the test is &lt;=.
    /// </summary>
    public int GenDropID(float randomValue)
    {
        // Input outside [0,1] yields 0 instead of a drop.
        if(randomValue < 0f || randomValue > 1f)
        {
            return 0;
        }
        
        float curProba = 0f;
        for (int ii = 0; ii < BoxDropKindCnt; ++ii)
        {
        	curProba += Box_Drop_Pers[ii];

            if (randomValue <= curProba)
            {
            	return Box_Drops[ii];
            }
		}
		
        // Reached when all ten weights sum to less than randomValue; with randomValue 0 the loop
        // instead returns Box_Drops[0] at once, even if its weight is 0.
        return 0;
    }

    #region IData members
    public int Key { get { return Box_id; } }
    #endregion
}
