using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>ゲーム開始時のチュートリアルデータのリスト 
/// <para>Tutorial1Adapterで使用</para>
/// </summary> 
public class Tutorials : IDataList<Tutorial, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("Tutorial")]
  public List<Tutorial> DataList { get; set; }
}

/// <summary>チュートリアルデータのクラスです<para>Tutorial1Adapterで使われてます</para></summary>
public class Tutorial : IData<int>
{
  /// <summary>データのインデックス</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int TT_Step { get; set; }

  /// <summary>タイプ(eTT_Type)1:メッセージ(下部横型)
  /// <para>2:メッセージ(中心横型) 3:メッセージ(下部縦型)</para>
  /// <para>4:カード情報表示 5:人物(左)：ユメ</para>
  /// <para>6:人物(右):ライコ 7:人物(左右):ユメとライコ</para></summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public eTT_Type TT_Type { get; set; }

  /// <summary>指定したStepに入ってから表示 (秒)　section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public float TT_Delay { get; set; }

  /// <summary>表示値１　section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string TT_TValue1 { get; set; }

  /// <summary>表示値２　section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string TT_TValue2 { get; set; }

  /// <summary>表示値３　section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string TT_TValue3 { get; set; }

  /// <summary>表示値４　section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string TT_TValue4 { get; set; }

  /// <summary>表示値５　section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string TT_TValue5 { get; set; }

  //--------------

  /// <summary>データのインデックス</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return TT_Step; } }
}
