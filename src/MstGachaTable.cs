using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>通常ガチャ確率設定No. ０のデータのリスト 
/// <para>GERCAdapterで使用</para>
/// </summary> 
public class GERCs : IDataList<GERC, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GERC")]
  public List<GERC> DataList { get; set; }
}

/// <summary>通常ガチャ確率設定No.0のクラスです<para>GERCAdapterで使われてます</para></summary>
public class GERC : GachaTable
{ //読み込みのためだけのサブクラス
}

/// <summary>通常ガチャ確率設定No. １のデータのリスト 
/// <para>GEGCAdapterで使用</para>
/// </summary> 
public class GEGCs : IDataList<GEGC, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GEGC")]
  public List<GEGC> DataList { get; set; }
}

/// <summary>通常ガチャ確率設定No.１のクラスです<para>GEGCAdapterで使われてます</para></summary>
public class GEGC : GachaTable
{ //読み込みのためだけのサブクラス
}

/// <summary>通常ガチャ確率設定No. ２のデータのリスト 
/// <para>GEBCAdapterで使用</para>
/// </summary> 
public class GEBCs : IDataList<GEBC, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GEBC")]
  public List<GEBC> DataList { get; set; }
}

/// <summary>通常ガチャ確率設定No.２のクラスです<para>GEBCAdapterで使われてます</para></summary>
public class GEBC : GachaTable
{ //読み込みのためだけのサブクラス
}

/// <summary>通常ガチャ確率設定No. ３のデータのリスト 
/// <para>GEYCAdapterで使用</para>
/// </summary> 
public class GEYCs : IDataList<GEYC, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GEYC")]
  public List<GEYC> DataList { get; set; }
}

/// <summary>通常ガチャ確率設定No.３のクラスです<para>GEYCAdapterで使われてます</para></summary>
public class GEYC : GachaTable
{ //読み込みのためだけのサブクラス
}

/// <summary>通常ガチャ確率設定No. ４のデータのリスト 
/// <para>GEPCAdapterで使用</para>
/// </summary> 
public class GEPCs : IDataList<GEPC, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GEPC")]
  public List<GEPC> DataList { get; set; }
}

/// <summary>通常ガチャ確率設定No.４のクラスです<para>GEPCAdapterで使われてます</para></summary>
public class GEPC : GachaTable
{ //読み込みのためだけのサブクラス
}

/// <summary>期間限定ガチャ確率設定No. ０のデータのリスト 
/// <para>GRCAdapterで使用</para>
/// </summary> 
public class GRCs : IDataList<GRC, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GRC")]
  public List<GRC> DataList { get; set; }
}

/// <summary>期間限定ガチャ確率設定No.０のクラスです<para>GRCAdapterで使われてます</para></summary>
public class GRC : GachaTable
{ //読み込みのためだけのサブクラス
}

/// <summary>期間限定ガチャ確率設定No. １のデータのリスト 
/// <para>GGCAdapterで使用</para>
/// </summary> 
public class GGCs : IDataList<GGC, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GGC")]
  public List<GGC> DataList { get; set; }
}

/// <summary>期間限定ガチャ確率設定No.１のクラスです<para>GGCAdapterで使われてます</para></summary>
public class GGC : GachaTable
{ //読み込みのためだけのサブクラス
}

/// <summary>期間限定ガチャ確率設定No. ２のデータのリスト 
/// <para>GBCAdapterで使用</para>
/// </summary> 
public class GBCs : IDataList<GBC, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GBC")]
  public List<GBC> DataList { get; set; }
}

/// <summary>期間限定ガチャ確率設定No.２のクラスです<para>GBCAdapterで使われてます</para></summary>
public class GBC : GachaTable
{ //読み込みのためだけのサブクラス
}

/// <summary>期間限定ガチャ確率設定No. ３のデータのリスト 
/// <para>GYCAdapterで使用</para>
/// </summary> 
public class GYCs : IDataList<GYC, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GYC")]
  public List<GYC> DataList { get; set; }
}

/// <summary>期間限定ガチャ確率設定No.３のクラスです<para>GYCAdapterで使われてます</para></summary>
public class GYC : GachaTable
{ //読み込みのためだけのサブクラス
}

/// <summary>期間限定ガチャ確率設定No. ４のデータのリスト 
/// <para>GPCAdapterで使用</para>
/// </summary> 
public class GPCs : IDataList<GPC, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GPC")]
  public List<GPC> DataList { get; set; }
}

/// <summary>期間限定ガチャ確率設定No.４のクラスです<para>GPCAdapterで使われてます</para></summary>
public class GPC : GachaTable
{ //読み込みのためだけのサブクラス
}

/// <summary>ガチャ確率設定データのクラスです</summary>
public class GachaTable : IData<int>
{
	/// <summary>ガチャ確率設定のインデックス section:任意</summary>
	/// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
	[XmlAttribute]
	public int Gacha_ID { get; set; }

	/// <summary>ガチャ設定ID section:任意</summary>
	/// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
	[XmlAttribute]
	public int Gacha_CardID { get; set; }
	//--------------

	/// <summary>ガチャ確率設定のインデックス section:任意</summary>
	/// <value>読み込んだ際に設定される値</value>
	public int Key { get { return Gacha_ID; } }
}
