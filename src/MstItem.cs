using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;


/// <summary>アイテムデータのリスト 
/// </summary> 
public class Items : IDataList<Item, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("Item")]
  public List<Item> DataList { get; set; }
}

/// <summary> アイテムのデータ</summary>
public class Item : IData<int>
{
  /// <summary> アイテムIDのインデックス	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int It_ID { get; set; }

  /// <summary> アイテム名	section:任意</summary>
  /// <value>項目の初期値:null  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string It_na_id { get { return It_na_id_Symbol.GetStrSafe(); } set { It_na_id_Symbol = new Symbol(value); } }
  /// <summary> アイテム名	section:任意</summary>
  [XmlIgnore] public Symbol It_na_id_Symbol { get; set; }

  /// <summary> 売却金額	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int It_Value { get; set; }

  /// <summary> レアリティ 1:通常 2:レア 3:デフィニティブ</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int It_rare { get; set; }

  /// <summary> 属性（未使用）section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public eChElement It_Element { get; set; }

  /// <summary> スキル1アイテムIDによって設定される(処理用) section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int It_Skill_id1 { get { return It_Skill_ids.Count > 0 ? It_Skill_ids[0] : 0; } set { if (value != 0) It_Skill_ids.Add(value); } }

  /// <summary> スキル2 section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int It_Skill_id2 { get { return It_Skill_ids.Count > 1 ? It_Skill_ids[1] : 0; } set { if (value != 0) It_Skill_ids.Add(value); } }

  /// <summary> スキル3 section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int It_Skill_id3 { get { return It_Skill_ids.Count > 2 ? It_Skill_ids[2] : 0; } set { if (value != 0) It_Skill_ids.Add(value); } }

  /// <summary> 売却価格(売却時指定)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int It_Selling_Price { get; set; }

  /// <summary> デフォルト装備効果(2)なら経験値倍数(処理用) section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int It_Base_Exp { get; set; }

  /// <summary> 必要経験値	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int It_Need_Exp { get; set; }

  /// <summary> アイテム画像名	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string It_Icon_image { get; set; }

  /// <summary> ルーン画像名	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int It_Icon_word { get; set; }
  /// <summary>
  /// Builds the rune sprite name with two-digit zero padding, e.g. 7 gives "runic_07" and 12 gives
  /// "runic_12"; zero means no rune and yields null. Values above 99 print all their digits.
  /// </summary>
  public string It_Icon_word_Name { get { return It_Icon_word == 0 ? null : string.Format("runic_{0:d2}", It_Icon_word); } }

  //--------------

  public List<int> It_Skill_ids = new List<int>(); //スキル

  /// <summary> アイテムIDのインデックス	section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return It_ID; } }

  /// <summary>
  /// Only rarity 3 counts as unique; it matches the "spirit_rare_unique" text below.
  /// </summary>
  public bool IsUnique { get { return It_rare == 3; } }

  public string RarityTxtID
  {
    get
    {
      // Rarity values other than 1, 2 or 3, including the default zero, have no text id and return
      // null, so callers must handle null.
      switch (It_rare)
      {
        case 1: return "spirit_rare_common"; // "飾品（Common）";
        case 2: return "spirit_rare_rare"; //"飾品（Rare）";
        case 3: return "spirit_rare_unique"; //"飾品（Unique）";
        default: return null;
      }
    }
  }
}
