using System.Xml.Serialization;
using System.Collections.Generic;


/// <summary>コレクションエピソードのデータのリスト 
/// <para>CollectionAdapterで使用</para>
/// </summary> 
public class Collections : IDataList<Collection, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("Collection")]
  public List<Collection> DataList { get; set; }
}

/// <summary>
/// Each element of ColPlayerInfoList holds the normal and rare card ids for one player slot, so
/// slot k's pair sits at index k-1 (Col_Player1 at 0, Col_Player7 at 6). The array has exactly
/// seven elements, so adding an eighth Col_PlayerN property needs the array size raised too, or its
/// accessors throw IndexOutOfRangeException. Because ColPlayerInfo is a struct, the per-slot
/// properties write through the array element in place; copying an element to a local and changing
/// that copy would leave the stored row unchanged. Slots whose attributes are absent from the XML
/// keep the default zero ids, since the array is created before any attribute is set.
/// </summary>
public struct ColPlayerInfo {
  /// <summary>	プレーヤーのカードID(ノーマル)	section:任意</summary>
  /// <value>項目の初期値:0   (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  public int Col_Player_N { get; set; }
  /// <summary>	プレーヤーのカードID(レア)	section:任意</summary>
  public int Col_Player_E { get; set; }
}

/// <summary> コレクションエピソードのデータを格納するクラスです。</summary>  
public class Collection : IData<int> {
  /// <summary> プレイヤーの情報リスト	section:任意</summary>
  public ColPlayerInfo[] ColPlayerInfoList = new ColPlayerInfo[7];



  /// <summary>コレクションIDのインデックス	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_ID { get; set; }

  /// <summary>	表示順	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_order { get; set; }

  /// <summary>	チームID	section:任意</summary>
  /// <value>項目の初期値:null  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string Col_Team_Id { get { return Col_Team_Id_Symbol.GetStrSafe(); } set { Col_Team_Id_Symbol = new Symbol(value); } }
  /// <summary>	チームID	section:任意</summary>
  [XmlIgnore] public Symbol Col_Team_Id_Symbol { get; private set; }

  /// <summary>	ベース・メインカラー	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public eColElement Col_Color { get; set; }

  /// <summary>プレーヤーのカードID(ノーマル)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player1_N { get { return ColPlayerInfoList[0].Col_Player_N; } set { ColPlayerInfoList[0].Col_Player_N = value; } }

  /// <summary>プレーヤーのカードID(レア)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player1_E { get { return ColPlayerInfoList[0].Col_Player_E; } set { ColPlayerInfoList[0].Col_Player_E = value; } }

  /// <summary>プレーヤーのカードID(ノーマル)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player2_N { get { return ColPlayerInfoList[1].Col_Player_N; } set { ColPlayerInfoList[1].Col_Player_N = value; } }

  /// <summary>プレーヤーのカードID(レア)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player2_E { get { return ColPlayerInfoList[1].Col_Player_E; } set { ColPlayerInfoList[1].Col_Player_E = value; } }

  /// <summary>プレーヤーのカードID(ノーマル)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player3_N { get { return ColPlayerInfoList[2].Col_Player_N; } set { ColPlayerInfoList[2].Col_Player_N = value; } }

  /// <summary>プレーヤーのカードID(レア)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player3_E { get { return ColPlayerInfoList[2].Col_Player_E; } set { ColPlayerInfoList[2].Col_Player_E = value; } }

  /// <summary>プレーヤーのカードID(ノーマル)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player4_N { get { return ColPlayerInfoList[3].Col_Player_N; } set { ColPlayerInfoList[3].Col_Player_N = value; } }

  /// <summary>プレーヤーのカードID(レア)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player4_E { get { return ColPlayerInfoList[3].Col_Player_E; } set { ColPlayerInfoList[3].Col_Player_E = value; } }

  /// <summary>プレーヤーのカードID(ノーマル)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player5_N { get { return ColPlayerInfoList[4].Col_Player_N; } set { ColPlayerInfoList[4].Col_Player_N = value; } }

  /// <summary>プレーヤーのカードID(レア)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player5_E { get { return ColPlayerInfoList[4].Col_Player_E; } set { ColPlayerInfoList[4].Col_Player_E = value; } }

  /// <summary>プレーヤーのカードID(ノーマル)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player6_N { get { return ColPlayerInfoList[5].Col_Player_N; } set { ColPlayerInfoList[5].Col_Player_N = value; } }

  /// <summary>プレーヤーのカードID(レア)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player6_E { get { return ColPlayerInfoList[5].Col_Player_E; } set { ColPlayerInfoList[5].Col_Player_E = value; } }

  /// <summary>プレーヤーのカードID(ノーマル)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player7_N { get { return ColPlayerInfoList[6].Col_Player_N; } set { ColPlayerInfoList[6].Col_Player_N = value; } }

  /// <summary>プレーヤーのカードID(レア)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Player7_E { get { return ColPlayerInfoList[6].Col_Player_E; } set { ColPlayerInfoList[6].Col_Player_E = value; } }

  /// <summary>報酬種別	section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public eMissionRewardType Col_Reword { get; set; }

  /// <summary>報酬量：回収率(バトルポイント単位の報酬時)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int Col_Rewordrate { get; set; }

  /// <summary>ストーリー名	section:任意</summary>
  /// <value>項目の初期値:null  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string Col_Team_Story { get { return Col_Team_Story_Symbol.GetStrSafe(); } set { Col_Team_Story_Symbol = new Symbol(value); } }
  /// <summary>ストーリー名	section:任意</summary>
  [XmlIgnore] public Symbol Col_Team_Story_Symbol { get; private set; }

  //--------------

  /// <summary>コレクションIDのインデックス	section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return Col_ID; } }
}
