/*
 * Collection screen with one radio button per element. Choosing an element fades the list out,
 * rebuilds it from that element's collection data and the player's progress, and fades it back in.
 * Closing finishes when the first come-out object reports its close has ended, which hides the
 * panel. The scroll tween's alpha doubles as the flag for whether a list is showing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectionPanel : MonoBehaviour
{
    eColElement m_CurPage = eColElement.fire;

    public List<SimpleComeOutBehaviour> m_ComeOutObjList;

    public TweenAlpha m_BgTw;

    public UIDraggablePanel m_ScrollPanel;
    public TweenAlpha m_ScorllPanelTw;
    public UIGrid m_Grid;
    public GameObject m_CollectionListItemPrefab;

    public CollectionPopupBehaviour m_CollectionPopup;

    public UICheckbox m_FireRadioBtn;
    public UICheckbox m_WindRadioBtn;
    public UICheckbox m_ElectricRadioBtn;    
    public UICheckbox m_LightRadioBtn;
    public UICheckbox m_DarknessRadioBtn;
    public UICheckbox m_SpecialRadioBtn;

    bool m_IsInit;


    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /// <summary>
    /// Setup runs once, on the first Open call, so the radio callbacks exist only after that.
    /// </summary>
    void Init()
    {
        if (!m_IsInit)
        {
            m_ScrollPanel.GetComponent<UIPanel>().alpha = 0;

            m_FireRadioBtn.onStateChange = (state) =>
            {
                // Reacts only to a button turning on, so the button unchecked by the switch is
                // ignored.
                if (state)
                {
                    OnStateChange(eColElement.fire);
                }
            };
            m_WindRadioBtn.onStateChange = (state) =>
            {
                if (state)
                {
                    OnStateChange(eColElement.wind);
                }
            };
            m_ElectricRadioBtn.onStateChange = (state) =>
            {
                if (state)
                {
                    OnStateChange(eColElement.electric);
                }
            };
            m_LightRadioBtn.onStateChange = (state) =>
            {
                if (state)
                {
                    OnStateChange(eColElement.light);
                }
            };
            m_DarknessRadioBtn.onStateChange = (state) =>
            {
                if (state)
                {
                    OnStateChange(eColElement.darkness);
                }
            };
            m_SpecialRadioBtn.onStateChange = (state) =>
            {
                if (state)
                {
                    OnStateChange(eColElement.special);
                }
            };

            m_ComeOutObjList[0].OnEndCloseFunc = () =>
            {
                // Resetting the list alpha to 0 makes the next element switch rebuild at once
                // instead of waiting for a fade-out.
                m_ScorllPanelTw.alpha = 0;
                gameObject.SetActive(false);
            };

            m_IsInit = true;
        }
    }

    public void Open(bool flag)
    {
        Init();

        if (flag)
        {
            gameObject.SetActive(true);

            foreach (var obj in m_ComeOutObjList)
            {
                obj.setOpen();
            }

            // When fire is already checked, the page is rebuilt directly. Otherwise, checking fire
            // goes through its callback into OnStateChange.
            if (m_FireRadioBtn.isChecked && m_FireRadioBtn.isStarted)
            {
                OpenPage(eColElement.fire);
            }
            else
            {
                m_FireRadioBtn.isChecked = true;
            }
        }
        else
        {
            foreach (var obj in m_ComeOutObjList)
            {
                obj.setClose();
            }

            // Clearing onFinished stops a page switch still waiting on this fade from rebuilding
            // the list while the panel closes.
            m_ScorllPanelTw.onFinished = null;
            m_ScorllPanelTw.delay = 0;
            m_ScorllPanelTw.Play(false);
            m_ScorllPanelTw.Reset();

        }

        m_BgTw.Play(flag);
        m_BgTw.Reset();

    }

    void OnStateChange(eColElement element)
    {
        // A hidden list is rebuilt at once, while a visible one fades out first and is rebuilt
        // when the fade finishes.
        if (m_ScorllPanelTw.alpha == 0)
        {
            OpenPage(element);
        }
        else
        {
            m_ScorllPanelTw.onFinished = (tween) =>
            {
                OpenPage(element);
            };
            m_ScorllPanelTw.delay = 0f;
            m_ScorllPanelTw.Play(false);
            m_ScorllPanelTw.Reset();
        }
    }

    public void OpenPage(eColElement? element = null)
    {
        // A null element rebuilds the page last shown without changing it.
        if (element == null)
        {
            element = m_CurPage;
        }
        else
        {
            m_CurPage = (eColElement)element;
        }

        m_ScorllPanelTw.onFinished = null;

        var items = m_Grid.GetComponentsInChildren<CollectionListItem>(true);
        foreach (var item in items)
        {
            // DestroyImmediate removes the old rows right away. Destroy would leave them under the
            // grid until the end of the frame, so Reposition would still lay them out.
            DestroyImmediate(item.gameObject);
        }

        m_ScrollPanel.ResetPositionOrigin();

        var list = SingletonBehaviour<DBManager>.Instance.GetCollectionList((eColElement)element);

        int i = 0;
        foreach (var data in list)
        {
            GameObject obj = Instantiate(m_CollectionListItemPrefab) as GameObject;
            obj.transform.parent = m_Grid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<CollectionListItem>().SetData(data, Singleton<CollectionManager>.Instance.GetInfo(data.Key));
            // Zero-padded names such as "00", "01" and "12" keep name order equal to list order
            // for up to 100 rows.
            obj.name = string.Format("{0:d2}", i++);
        }

        m_Grid.Reposition();

        // The fade-in starts 0.2 s after the rebuild.
        m_ScorllPanelTw.delay = 0.2f;
        m_ScorllPanelTw.Play(true);
        m_ScorllPanelTw.Reset();
    }

    public void OpenCollectionPopup(Collection info, bool isEvolutioned = false)
    {
        m_CollectionPopup.Open(info, isEvolutioned);
    }

    public void AppBackButtonClick()
    {
        MenuMain.instance.onGotoBack();
    }
}
