/*
 * Picks the second of two illustration atlases when the default card is 2, otherwise the first.
 */
using UnityEngine;

public class TutorialAtlasList : MonoBehaviour 
{
	public UIAtlas[] ar_IllustAtlas = new UIAtlas[2];

	public UIAtlas GetAtlasByDefaultCard()
	{
		if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard == 2)
			return ar_IllustAtlas[1];
	
		return ar_IllustAtlas[0];
	}
}
