/*
 * Data classes for XML serialization. Each list class maps repeated PatchFile or AppInfoFile
 * elements into DataList, and each entry keeps its values as XML attributes.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class PatchFile
{
	public PatchFile()
	{
	}

	[XmlAttribute()]
	public string Version { get; set; }

	[XmlAttribute()]
	public string Path { get; set; }

	[XmlAttribute()]
	public string FileName { get; set; }
}

public class PatchFiles
{
	public PatchFiles()
	{
	}

	/// <summary>
	/// XmlElement makes the items appear as repeated PatchFile elements with no wrapping list
	/// element.
	/// </summary>
	[XmlElement("PatchFile")]
	public List<PatchFile> DataList { get; set; }
}

public class AppInfoFile {
	public AppInfoFile() {
	}
	
	[XmlAttribute()]
	public string AppVersion { get; set; }
	
	[XmlAttribute()]
	public int ObbVersion { get; set; }

	[XmlAttribute()]
	public int ServerStop { get; set; }

	[XmlAttribute()]
	public int SpecServer { get; set; }

	[XmlAttribute()]
	public int SpecServerOnly { get; set; }
}

public class AppInfoFiles
{
	public AppInfoFiles()
	{
	}
	
	[XmlElement("AppInfoFile")]
	public List<AppInfoFile> DataList { get; set; }
}
