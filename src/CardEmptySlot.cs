using UnityEngine;

/// <summary>
/// An empty formation slot on the pitch; slotNumber is its index (0 to 10) in MainView's slots.
/// </summary>
public class CardEmptySlot : MonoBehaviour
{
	public int slotNumber;
}
