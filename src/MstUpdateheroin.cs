using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>ヒロインのストーリー導入データのリスト 
/// <para>Heroin1Adapterで使用</para>
/// </summary> 
public class Updateheroins : IDataList<Updateheroin, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("Updateheroin")]
  public List<Updateheroin> DataList { get; set; }
}

/// <summary> ヒロインのストーリー導入データを格納します。</summary>
public class Updateheroin : IData<int>
{
  /// <summary>ヒロインの数値UI（加護やレベルなど）枠のイラスト名　section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int hI_ID { get; set; }

  /// <summary>ストーリーきっかけ	section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public string mc_script { get; set; }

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
