using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>ガチャイベントのデータのリスト 
/// <para>GachaEventAdapterで使用</para>
/// </summary> 
public class GachaEvents : IDataList<GachaEvent, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GachaEvent")]
  public List<GachaEvent> DataList { get; set; }
}

/// <summary>ガチャイベントのクラスです<para>GachaEventAdapterで使われてます</para></summary>
public class GachaEvent : IData<int>
{
  /// <summary>ガチャイベントのIDのインデックス	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Gacha_id { get; set; }

  /// <summary>ガチャに使う確率ID	section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public eGachaTable Gacha_table { get; set; }

  /// <summary>５倍が当たった場合のみ、ガチャ確率表の変更を行う。ガチャ確率表の変更先	section:任意</summary>
  /// <value>項目の初期値:null  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string Gacha_table_5 { get { return Gacha_table_5_Symbol.GetStrSafe(); } set { Gacha_table_5_Symbol = new Symbol(value); } }
  /// <summary>５倍が当たった場合のみ、ガチャ確率表の変更を行う。ガチャ確率表の変更先	section:任意</summary>
  [XmlIgnore] public Symbol Gacha_table_5_Symbol { get; private set; }

  /// <summary>４倍が当たった場合のみ、ガチャ確率表の変更を行う。ガチャ確率表の変更先	section:任意</summary>
  /// <value>項目の初期値:null  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string Gacha_table_4 { get { return Gacha_table_4_Symbol.GetStrSafe(); } set { Gacha_table_4_Symbol = new Symbol(value); } }
  /// <summary>４倍が当たった場合のみ、ガチャ確率表の変更を行う。ガチャ確率表の変更先	section:任意</summary>
  [XmlIgnore] public Symbol Gacha_table_4_Symbol { get; private set; }

  /// <summary>３倍が当たった場合のみ、ガチャ確率表の変更を行う。ガチャ確率表の変更先	section:任意</summary>
  /// <value>項目の初期値:null  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string Gacha_table_3 { get { return Gacha_table_3_Symbol.GetStrSafe(); } set { Gacha_table_3_Symbol = new Symbol(value); } }
  /// <summary>３倍が当たった場合のみ、ガチャ確率表の変更を行う。ガチャ確率表の変更先	section:任意</summary>
  [XmlIgnore] public Symbol Gacha_table_3_Symbol { get; private set; }

  /// <summary>ガチャのacross文言差し替え用　片仮名で指定してください	section:任意</summary>
  /// <value>項目の初期値:null  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string Gacha_Bonus_Color { get { return Gacha_Bonus_Color_Symbol.GetStrSafe(); } set { Gacha_Bonus_Color_Symbol = new Symbol(value); } }
  /// <summary>ガチャのacross文言差し替え用　片仮名で指定してください	section:任意</summary>
  [XmlIgnore] public Symbol Gacha_Bonus_Color_Symbol { get; set; }

  /// <summary>ガチャのacross文言差し替え用　片仮名で指定してください	section:任意</summary>
  /// <value>項目の初期値:null  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string Gacha_Bonus_main { get { return Gacha_Bonus_main_Symbol.GetStrSafe(); } set { Gacha_Bonus_main_Symbol = new Symbol(value); } }
  /// <summary>ガチャのacross文言差し替え用　片仮名で指定してください	section:任意</summary>
  [XmlIgnore] public Symbol Gacha_Bonus_main_Symbol { get; set; }

  /// <summary>ガチャイベント内で表示する写真名	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string Gacha_banner { get; set; }

  /// <summary>ピックアップ効果属性	section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public eChElement Gacha_Color { get; set; }

  //--------------

  /// <summary>ガチャイベントのIDのインデックス	section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return Gacha_id; } }
}
/// <summary>ガチャ色設定データのリスト 
/// <para>GachaColorAdapterで使用</para>
/// </summary> 
public class GachaColors : IDataList<GachaColor, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("GachaColor")]
  public List<GachaColor> DataList { get; set; }
}

/// <summary>ガチャ色設定のクラスです<para>GachaColorAdapterで使われてます</para></summary>
public class GachaColor : GachaEvent
{
  /// <summary>对比属性(ガチャイベントのIDのインデックスと一対一で対) section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Character_id { get; set; }
}
