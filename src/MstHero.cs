using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>ヒロインデータのリスト 
/// <para>HeroAdapterで使用</para>
/// </summary> 
public class CHeros : IDataList<CHero, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("CHero")]
  public List<CHero> DataList { get; set; }
}

/// <summary> 出陣ヒロインのデータ</summary>
public class CHero : IData<int>
{
  /// <summary>クエスト対象シーズン section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int chero_season { get; set; }

  /// <summary>クエスト対象レベル section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int chero_lv { get; set; }

  /// <summary>このレベルで出陣するヒロインのカードID section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int chero_id { get; set; }

  //--------------

  /// <summary>クエストシーズンのインデックス section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return chero_season; } }
}
