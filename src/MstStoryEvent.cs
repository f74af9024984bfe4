using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>クエストイベントデータのリスト 
/// <para>StoryEvent1Adapterで使用</para>
/// </summary> 
public class StoryEvents : IDataList<StoryEvent, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("StoryEvent")]
  public List<StoryEvent> DataList { get; set; }
}

/// <summary>クエストイベントデータのクラスです<para>StoryEvent1Adapterで使われてます</para></summary>
public class StoryEvent : IData<int>
{
  /// <summary>クエストのインデックス section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int SE_MatchId { get; set; }

  /// <summary>タイミング<para>start: ストーリ開始時, win: ストーリークリア時, loss: 敗北時,</para><para>die: ゲームオーバー時</para><para>quit: ミッション中止時, continue: ミッションコンティニュー時</para>section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public eSE_EVENTTYPE SE_EventTime { get; set; }

  /// <summary>Step<para>イベント順</para>section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int SE_Step { get; set; }

  /// <summary>タイミング MESSAGE:(下部横型)MESSAGE2:(中心横型)（SE_Delay で時間指定可能）
  /// <para>PERSON_LEFT:(左)ユメ PERSON_RIGHT:(右)ライコ</para>
  /// <para>BOOK:登場クロニクルページ追加（SE_TValues を使用）</para>
  /// <para>HEADER:章ヘッダー案内　（SE_TValues を使用）</para>
  /// <para>FONT_CHANGE:ライコが変な文字を話しますよ　（SE_TValues を使用）</para>
  /// <para>FINED_TEXT:人格が宿るとき　　（SE_TValues を使用）</para>
  /// <para>SE:効果音再生　（SE_TValues を使用）</para>
  /// <para>VIDEO:ビデオ再生　（SE_TValues を使用）　ファイル名を直指定　Assets/StreamingAssets/movie/内にファイルを置いて下さい</para>
  /// <para>BGI:　背景画像+SE効果音（PERSON_LEFTタイプと同時用）</para>
  /// <para>※MESSAGEタイプは10秒間、ある特定の文字が入力されなければ自動で次のステップに進む。</para>                   
  /// <para>また画面右下の「ホールド」ボタンが表示され「続けて読む」のチェックが入っていると24時間手を止めない。</para>                   section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public eSE_Type SE_Type { get; set; }

  /// <summary>指定したStepに入ってから表示 (秒)	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public float SE_Delay { get; set; }

  /// <summary>表示値１	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string SE_TValue1 { get; set; }

  /// <summary>表示値２	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string SE_TValue2 { get; set; }

  /// <summary>表示値３	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string SE_TValue3 { get; set; }

  /// <summary>表示値４	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string SE_TValue4 { get; set; }

  /// <summary>表示値５	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string SE_TValue5 { get; set; }

  //--------------

  /// <summary>クエストのインデックス section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return SE_MatchId; } }
}

/// <summary>クエストイベント2データのリスト 
/// <para>StoryEvent2Adapterで使用</para>
/// </summary> 
public class StoryEvent2s : IDataList<StoryEvent2, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("StoryEvent2")]
  public List<StoryEvent2> DataList { get; set; }
}

/// <summary>クエストイベント2データのクラスです<para>StoryEvent2Adapterで使われてます</para></summary>
public class StoryEvent2 : StoryEvent
{ // サブクラスは継承クラスではなく処理用の空クラス。
}
