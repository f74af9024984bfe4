using UnityEngine;

#region LocalizeObjSelector
/* <Description>
 * 각 OBJ의 NAME값이 특정한 값(dictionary에 key값)으로 치환되는것을 방지  
 * 지정한 오브젝트를 Enable값으로서 제어하여, OnStart, OnEnable에서 활성화 
 * OnDisable에서 Deactive를 일괄 수행하여 Prefab 자체가 Deactive 되는 것을 방지

 * <Descript-KO>
 * 각 OBJ의 NAME값이 특정한 값(dictionary에 key값)으로 치환되는것을 방지
 * 지정한 오브젝트를 Enable값으로서 제어하여, OnStart, OnEnable에서 활성화 
 * OnDisable에서 Deactive를 일괄 수행하여 Prefab 자체가 Deactive 되는 것을 방지
 */

#endregion

public class LocalizeObjSelector : UIWidget {
    public GameObject defaultObj = null;
    public GameObject koObj  = null;
    public GameObject enObj  = null;
    public GameObject frObj = null;
    public GameObject deObj = null;
    public GameObject jaObj = null;
    public GameObject zhCNObj = null;
    public GameObject zhTWObj = null;


    /// <summary>
    /// Localizing only while playing keeps edit mode from switching the child objects on and off in
    /// the prefab.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        if (Application.isPlaying)
        {
            Localize();
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (Application.isPlaying)
        {
            Localize();
        }
    }
    /// <summary>
    /// Hiding every language object when this widget is disabled leaves them all inactive until the
    /// next OnEnable picks one again.
    /// </summary>
    void OnDisable()
    {
        if (Application.isPlaying)
        {
            DisableAll();
        }
    }

    void DisableAll()
    {
        DisableObject(koObj);
        DisableObject(enObj);
        DisableObject(frObj);
        DisableObject(deObj);
        DisableObject(jaObj);
        DisableObject(zhCNObj);
        DisableObject(zhTWObj);

        DisableObject(defaultObj);
    }

    /// <summary>
    /// A language with no assigned object falls back to defaultObj, so a missing slot still shows
    /// something.
    /// </summary>
    void ShowObject(GameObject obj)
    {
        if (obj != null) {
            obj.SetActive(true);
        } else if (defaultObj != null) {
            defaultObj.SetActive(true);
        }
    }

    void DisableObject(GameObject obj)
    {
        if (obj != null)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Called on language change so the visible object follows the new setting.
    /// </summary>
    void OnLocalize()
    {		
        Localize();
    }

    /// <summary>
    /// Hides every candidate first so exactly one object (or none, if even defaultObj is unset)
    /// stays active after a language switch.
    /// </summary>
    public void Localize()
    {
        DisableAll();

        switch(Singleton<OptionManager>.Instance.Language)
	    {
	    case  eLanguage.ko:
             ShowObject(koObj);
             break;
	    case eLanguage.en:
             ShowObject(enObj);
             break;
	    case eLanguage.fr:
             ShowObject(frObj);
             break;
        case eLanguage.de:
             ShowObject(deObj);
             break;
        case eLanguage.ja:
             ShowObject(jaObj);
             break;
        case eLanguage.zh_CN:
             ShowObject(zhCNObj);
             break;
	    case eLanguage.zh_TW:
             ShowObject(zhTWObj);
             break;
        default:
            ShowObject(defaultObj);
            break;
        }
    }

}
