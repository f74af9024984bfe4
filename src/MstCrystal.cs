using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>スミレコインのデータのリスト 
/// <para>CrystalAdapterで使用</para>
/// </summary> 
public class crystals : IDataList<crystal, int>
{
  /// <summary>データリスト</summary>
  [XmlElement("crystal")]
  public List<crystal> DataList { get; set; }
}

/// <summary>スミレコインのクラスです<para>CrystalAdapterで使われてます</para></summary>
public class crystal : IData<int>
{
  /// <summary>商品の一意のID	section:任意</summary>
  /// <value>項目の初期値:0  (読み込みエラーの場合もしくは変換エラーの場合、0が入ります)</value>
  [XmlAttribute]
  public int crystal_id { get; set; }

  /// <summary> 商品ID (Androidストア用の課金商品用ID)	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string crystal_product { get; set; }

  /// <summary>商品ID (Androidストア用の課金商品用ID)	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string crystal_product_norritec { get; set; }

  /// <summary>商品の区別（1はスミレコイン、2はパック、3は贈答箱、4は初心者パック 等）	section:任意</summary>
  /// <value>項目の初期値:0  (読み込まれない場合、0が入ります)</value>
  [XmlAttribute]
  public int crystal_type { get; set; }

  /// <summary>アンドロイド向け表示テキスト	section:任意</summary>
  /// <value>項目の初期値:null  (null, 読み込みエラーの場合、空文字列が入ります)</value>
  [XmlAttribute]
  public string crystal_price_text { get { return crystal_price_text_Symbol.GetStrSafe(); } set { crystal_price_text_Symbol = new Symbol(value); } }
  /// <summary>アンドロイド向け表示テキスト	section:任意</summary>
  [XmlIgnore] public Symbol crystal_price_text_Symbol { get; private set; }

  /// <summary>商品ID (IOSストア用の課金商品用ID)	section:任意</summary>
  /// <value>項目の初期値:null  (読み込まれない場合、nullが入ります)</value>
  [XmlAttribute]
  public string crystal_product_iOS { get; set; }

  /// <summary>IOS向け表示テキスト　[XmlAttribute]はSidDataReader側で処理	section:任意</summary>
  /// <value>項目の初期値:null</value>
  public string crystal_price_ios { get; set; }

  //--------------

  /// <summary>課金用の商品ID, リベ赤のON/OFFで商品IDが異なるのでメッセージ送信前に参照すること。
  /// </summary> 
  public string product_id { get {
        // The store id is chosen at the moment this is read, not at load time, so the same row can
        // yield crystal_product_norritec or crystal_product depending on the current billing target;
        // read it just before sending a purchase request. The chosen field can be null when its
        // column was empty.
        return ( SingletonBehaviour<DRATADEXInAppPurchaseManager> .Instance.IsBillingTargetNorritec) ? crystal_product_norritec : crystal_product;
  } }

  /// <summary>
  /// crystal_type picks at most one of these flags (1, 2, 3 or 4); any other value, including the
  /// default zero, makes all four false.
  /// </summary>
  public bool IsNormalCashItem { get { return crystal_type == 1; } }
  public bool IsPackageItem { get { return crystal_type == 2; } }
  public bool IsGiftBox { get { return crystal_type == 3; } }
  public bool IsBeginnerPackage { get { return crystal_type == 4; } }

  /// <summary>商品の一意のID	section:任意</summary>
  /// <value>読み込んだ際に設定される値</value>
  public int Key { get { return crystal_id; } }
  /// <summary>
  /// Orders packs by ascending crystal_id only; equal ids compare as 0, so duplicate ids keep no
  /// defined order among themselves under an unstable sort.
  /// </summary>
  public int CompareSortOrder(crystal other)
  {
    return this.crystal_id == other.crystal_id ? 0 : (this.crystal_id < other.crystal_id ? -1 : 1);
  }
}
