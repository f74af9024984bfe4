using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>定期クエスト (氏名入力データ) のリスト 
/// <para>SMissionAdapterで使用</para>
/// </summary> 
public class SMissions : IDataList<SMission, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("SMission")]
  public List<SMission> DataList { get; set; }
}

/// <summary>定期クエストのクラスです<para>SMissionAdapterで使われてます</para></summary>
public class CMission : IData<int>
{
  /// <summary>定期クエスト (氏名入力データ) のデータのインデックス section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int cmission_id { get; set; }

  /// <summary>定期クエスト (氏名入力データ) クエスト名(LocalizeID)	section:任意</summary>
  /// <value>項目の初期値:""  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string cmission_na_id1 { get { return cmission_na_id1_Symbol.GetStrSafe(); } set { cmission_na_id1_Symbol = new Symbol(value); } }
  /// <summary>定期クエスト (氏名入力データ) クエスト名(LocalizeID)	section:任意</summary>
  /// <value>項目の初期値:""  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlIgnore] public Symbol cmission_na_id1_Symbol { get; private set; }

  /// <summary>定期クエスト (氏名入力データ) クリア条件タイプ<para>(1: 氏名入力)</para>section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public eCMISSION_TYPE cmission_type1 { get; set; }

  /// <summary>定期クエスト (氏名入力データ) クリア条件値<para> (1: 氏名入力)</para>section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int cmission_target1 { get; set; }

  /// <summary>定期クエスト (氏名入力データ) 達成報酬種別<para>(1: BP, 2: 初回BPボーナス, 0: 報酬なし)</para>section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public eMissionRewardType cmission_reword1 { get; set; }

  /// <summary>定期クエスト (氏名入力データ) 報酬量：回収率(バトルポイント単位の報酬時)<para>(表示位置と会計位置を切り替えます) </para>section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int cmission_rewordrate1 { get; set; }

  /// <summary>定期クエスト (氏名入力データ) ミッション発生日：（1～15：2012年06月01日～2012年06月15日、31：常時オープン）	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int cmission_open { get; set; }

  /// <summary>定期クエスト (氏名入力データ) ミッション開始月日：（5～8：5月、6月、7月、8月、31：常時オープン （すべてＯＰ右下に日付が入ります））	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int cmission_start { get; set; }

  //--------------

  /// <summary>定期クエスト (氏名入力データ) のデータのインデックス section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return cmission_id; } }
}

/// <summary>定期クエスト (氏名入力データ) のリスト 
/// <para>CMissionAdapterで使用</para>
/// </summary> 
public class CMissions : IDataList<CMission, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("CMission")]
  public List<CMission> DataList { get; set; }
}
