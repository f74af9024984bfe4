/*
 * Holds the player's account state as plain settable properties: currencies, stamina and spirit
 * with their caps, home level and experience, inventory and friend limits, and assorted flags.
 * PlayerAssetManager keeps one instance, clamps and broadcasts its changes, and serializes it to
 * XML.
 */
using System;
using System.Xml.Serialization;

public class PlayerAsset{
    [XmlElement]
    public Int64 Gold { get; set; }
	
	[XmlElement]
	public Int64 Cash { get; set; }
	
	public int UserHandle { get; set; }
	
	public byte[] AccountID { get; set; }
	public byte[] NickName { get; set; }

	public int MaxStamina { get; set; }
	public int MaxSpirit { get; set; }

	public int Stamina { get; set; }
	public int Spirit { get; set; }

	public UInt16 HomeLv { get; set; }
	public UInt32 HomeExp { get; set; }
	public UInt32 HomeMaxExp { get; set; }

	public UInt16 MaxInven { get; set; }
	public UInt16 MaxFriend { get; set; }
	public UInt16 Cost { get; set; }

	public Int64 GP { get; set; }
	public Int64 FP { get; set; }

	public int DailyLogin { get; set; }
    public byte DailyLoginXml { get; set; }
	public bool ShowDailyEvent { get; set; }

	public int GachaTicket { get; set; }

	public UInt16 Tutorial { get; set; }
	
	public byte DefaultCard { get; set; }
	public UInt32 BestScore { get; set; }

	public int GachaSavedPoint { get; set; }

	public int Globe {get;set;}
	public bool ShowBeginnerPack{get;set;}
	
	public bool IsGuest{get;set;}
	public bool IsManager{get;set;}

    /// <summary>
    /// XmlSerializer needs this public parameterless constructor to rebuild the object.
    /// </summary>
    public PlayerAsset()
    { }
}
