/*
 * Holds one PvP reward row whose integer properties map to XML attributes of the same names.
 * Pr_index serves as the key, and the remaining values are a requirement, a base score and five
 * numbered round values, each paired with a matching _Gp value.
 */
using System.Xml;
using System.Xml.Serialization;

public class PvpRewardLink
	: IData<int>
{
	#region IDataEntry implements
	/// <summary>
	/// Key forwards Pr_index, so two rows with equal Pr_index share a key.
	/// </summary>
	public int Key { get { return Pr_index; } }
	#endregion IDataEntry implements

	#region csv props

	[XmlAttribute]
	public int Pr_index { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_require { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_Base_Score { get; set; }

	#endregion csv props


	#region csv props

	/// <summary>
	/// Each round and its _Gp partner are separate attributes; nothing in this class checks or
	/// links them.
	/// </summary>
	[XmlAttribute]
	public int Pr_1stRound { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_1stRound_Gp { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_2ndRound { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_2ndRound_Gp { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_3rdRound { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_3rdRound_Gp { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_4thRound { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_4thRound_Gp { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_5thRound { get; set; }

	#endregion csv props


	#region csv props

	[XmlAttribute]
	public int Pr_5thRound_Gp { get; set; }

	#endregion csv props

}
