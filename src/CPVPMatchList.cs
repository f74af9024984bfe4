using UnityEngine;

public class CPVPMatchList : MonoBehaviour {
    //32강 16강 8강 4강 결승
    //PVP 리그 페이지 전용 스크립트
    public Transform ParentGroup2;
    public Transform ParentGroup4;
    public Transform ParentGroup8;
    public Transform ParentGroup16;
    public Transform ParentGroupLine4;
    public Transform ParentGroupLine8;
    public Transform ParentGroupLine16;
}
