using System;
using System.Xml.Serialization;

/// <summary>
/// XML root holding every Chapter element as one list.
/// </summary>
[Serializable]
public class Chapters : IDataList<Chapter, int>
{
	[XmlElement("Chapter")]
	public System.Collections.Generic.List<Chapter> DataList { get; set; }
}
