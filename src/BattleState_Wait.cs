/*
 * Battle state that only logs its name when awakened; Start is empty.
 */
using UnityEngine;

public class BattleState_Wait : BattleState 
{
    public BattleState_Wait()
    {
    }

    void    Awake()
    {
        Debug.Log("BattleState_Wait");
    }

    void    Start()
    {
    }
}
