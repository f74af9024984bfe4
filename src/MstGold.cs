using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>お金のデータのリスト 
/// <para>GoldAdapterで使用</para>
/// </summary> 
public class Golds : IDataList<Gold, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("Gold")]
  public List<Gold> DataList { get; set; }
}

/// <summary>お金のクラスです<para>GoldAdapterで使われてます</para></summary>
public class Gold : IData<int>
{
  /// <summary>お金のインデックス	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Gold_id { get; set; }

  /// <summary>手にいれるお金	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Gold_number { get; set; }

  /// <summary>金額(円)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Gold_price { get; set; }

  //--------------

  /// <summary>お金のインデックス	section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return Gold_id; } }
}
