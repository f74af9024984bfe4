using System.Xml.Serialization;
using System.Collections.Generic;


/// <summary>通常クエストのデータのリスト 
/// <para>CMatchAdapterで使用</para>
/// </summary> 
public class CMatchs : IDataList<CMatch, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("CMatch")]
  public List<CMatch> DataList { get; set; }
}

/// <summary>通常クエストのクラスです<para>CMatchAdapterで使われてます</para></summary>
public class CMatch : Match
{
  /// <summary>クエストNo. section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public int match_number { get; set; }

  /// <summary>消費バトルポイント	section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public int match_req_bp { get; set; }

  /// <summary>クリア時獲得ヒロイン経験値	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int match_hero_lv { get; set; }

  /// <summary>クリア時獲得ヒロインカードID	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int match_hero { get; set; }

  /// <summary>クリア時獲得経験値（ｸﾚｼﾞｯﾄﾞ）	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int match_player_exp { get; set; }

  /// <summary>クエスト発生日：（1～15：2012年06月01日～2012年06月15日	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int match_open { get; set; }

  //--------------

  /// <summary>クエストのインデックス section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return match_id; } }
}
