using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary> Lt台詞文のリスト </summary> 
public class LtCharacters : IDataList<LtCharacter, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("LtCharacter")]
  public List<LtCharacter> DataList { get; set; }
}

/// <summary> Lt台詞文データのクラスです</summary>
public class LtCharacter : IData<int>
{
  /// <summary>台詞文リストmsm_typeで使用のインデックス section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public int Lt_character_index { get; set; }

  /// <summary>キャラID section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Lt_character_id { get; set; }

  /// <summary>台詞文ID section:任意</summary>
  /// <value>項目の初期値:null  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string Lt_character_text_id { get { return Lt_character_text_id_Symbol.GetStrSafe(); } set { Lt_character_text_id_Symbol = new Symbol(value); } }
  /// <summary>台詞文ID section:任意</summary>
  [XmlIgnore] public Symbol Lt_character_text_id_Symbol { get; private set; }

  //--------------

  /// <summary>台詞文リストmsm_typeで使用のインデックス section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return Lt_character_index; } }
}
