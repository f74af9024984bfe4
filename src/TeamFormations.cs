/*
 * XML wrapper for all saved formations and the current team index, which lives in a static field
 * defaulting to 1 and is shared by every instance.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;


public class TeamFormations: IDataList<TeamFormation, sbyte>
{
	static sbyte m_CurTeamIdx = 1;
	[XmlElementAttribute("TeamFormation")]
	public List<TeamFormation> DataList { get; set; }



	[XmlElement]
	public sbyte CurTeamIdx { get{ return m_CurTeamIdx; } set { m_CurTeamIdx = value;} }
	[XmlIgnore]
	public static sbyte CurTeamIdxStatic { get { return m_CurTeamIdx; } }
}
