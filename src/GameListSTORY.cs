/*
 * Game list for story content, using the base GameList behaviour unchanged.
 */
using UnityEngine;


public class GameListSTORY : GameList
{
    public GameListSTORY()
        : 
        base()
    { }

}
