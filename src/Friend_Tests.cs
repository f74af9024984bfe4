/*
 * Friend_Tests is the list root that holds each Friend_Test row from repeated Friend_Test
 * elements.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Friend_Tests : IDataList<Friend_Test, int>
{
	[XmlElement("Friend_Test")]
	public System.Collections.Generic.List<Friend_Test> DataList { get; set; }
}
