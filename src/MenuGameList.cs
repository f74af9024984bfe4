/*
 * Slides a game list in and out with a TweenPosition. Once opening finishes, it shows the list,
 * repositions the grid and staggers each item's tween. setOpen resets the draggable panel to the
 * position captured in Start and hides it until AfterOpen, so Start must have run first.
 */
using UnityEngine;
using System.Collections;

public class MenuGameList : MonoBehaviour
{

    public GameObject mainImage;
    public GameObject titleBg;
    public GameObject name;
    public GameObject text;

    public GameObject listItemPrefab;
    public GameObject listPanel;
    public GameObject grid;

    private GameContentType mGameType;
    private Chapter mChapter;
    private ArrayList mItemObjs;
    private Vector3 listPanelPosition;

    // Use this for initialization
    void Start()
    {
        // Parks the panel at x = -965, keeping y and z.
        gameObject.transform.localPosition = new Vector3(-965, transform.localPosition.y, transform.localPosition.z);
        listPanelPosition = listPanel.transform.localPosition;
    }

    public void setOpen()
    {
        listPanel.GetComponent<UIDraggablePanel>().ResetPosition();
        listPanel.transform.localPosition = new Vector3(listPanelPosition.x, listPanelPosition.y, listPanelPosition.z);
        listPanel.SetActive(false);
        open(true);
    }

    public void setClose()
    {
        open(false);
    }

    private void open(bool flag)
    {
        TweenPosition tween = GetComponent<TweenPosition>();

        if (flag == true)
        {
            tween.onFinished = AfterOpen;
        }
        else
        {
            // Cleared so that closing does not trigger AfterOpen when the reverse tween ends.
            tween.onFinished = null;
            grid.GetComponent<GridExpansion>().setClose();
        }

        // Plays forward to open and backward to close.
        tween.Play(flag);
        tween.Reset();
    }

    private void AfterOpen(UITweener tw)
    {
        listPanel.SetActive(true);
        grid.GetComponent<UIGrid>().Reposition();
        RefreshTweens();

        // Clips the list to a 700 by 410 area centered on the panel.
        listPanel.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 700, 410);
        grid.GetComponent<GridExpansion>().setOpen();
    }

    private void RefreshTweens()
    {
        UIDragPanelContents[] cs = grid.GetComponentsInChildren<UIDragPanelContents>();
        float delayTime = 0;
        foreach (UIDragPanelContents content in cs)
        {
            TweenPosition tp = content.GetComponent<TweenPosition>();
            Vector3 cp = content.transform.localPosition;
            // Only y and z are set from the item's current position, so each item tweens along x
            // alone. Delays grow by 0.03 s per item, so the fourth starts after 0.09 s.
            tp.from.y = cp.y;
            tp.from.z = cp.z;
            tp.to.y = cp.y;
            tp.to.z = cp.z;
            tp.delay = delayTime;
            delayTime += 0.03f;
        }
    }



}
