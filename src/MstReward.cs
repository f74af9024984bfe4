using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary> デイリーミッションの報酬データのリスト </summary> 
public class CRewards : IDataList<CReward, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("CReward")]
  public List<CReward> DataList { get; set; }
}

/// <summary> デイリーミッションの報酬データのクラスです</summary>
public class CReward : IData<int>
{
  /// <summary>クエストNo. section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int creward_index { get; set; }

  /// <summary>報酬タイプ<p>(1: 依頼主からの祝儀)</p>section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public eMissionRewardType creward_content { get; set; }

  /// <summary>報酬タイプ<para>※creward_valueに値が入っているなら設定不要。creward_minとcreward_maxに両方値が入っているならtypeは設定不要。</para>section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int creward_value { get; set; }

  /// <summary>報酬タイプ最小値section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int creward_min { get; set; }

  /// <summary>報酬タイプ最大値section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int creward_max { get; set; }

  //--------------

  /// <summary>インデックス section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return creward_index; } }
}
