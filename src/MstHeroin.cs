using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>ヒロインデータのリスト 
/// <para>Heroin1Adapterで使用</para>
/// </summary> 
public class Heroins : IDataList<Heroin, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("Heroin")]
  public List<Heroin> DataList { get; set; }
}

/// <summary> ヒロインデータを格納します。</summary>
public class Heroin : IData<int>
{
  /// <summary>ヒロインの数値UI（加護やレベルなど）枠のイラスト名　section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int hI_ID { get; set; }

  /// <summary>ヒロインの背景フェイスのイラスト名　section:任意</summary>
  /// <value>項目の初期値:空文字  (読み込まれない場合、空文字が入ります)</value>
  [XmlAttribute]
  public string mc_illust_face { get; set; }

  /// <summary>ボイス再生	section:任意</summary>
  /// <value>項目の初期値:空文字  (読み込まれない場合、空文字が入ります)</value>
  [XmlAttribute]
  public string snd_voice { get; set; }

  //--------------

  /// <summary>ヒロインのインデックス section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return hI_ID; } }
}

/// <summary>ヒロインデータのリスト 
/// <para>Heroin2Adapterで使用</para>
/// </summary> 
public class Heroin2s : IDataList<Heroin2, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("Heroin2")]
  public List<Heroin2> DataList { get; set; }
}

/// <summary>
/// ヒロインデータ２
/// </summary>
public class Heroin2 : Heroin
{ // サブクラスは継承クラスではなく処理用の空クラス。
}
