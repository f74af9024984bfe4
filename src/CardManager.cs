/*
 * Offers a CardManager singleton that persists across scenes. Its card and formation queries
 * forward to a Player and fall back to 0 or null when no player is set. The formation type is
 * fixed to f433, and the formation setters return false.
 */
using UnityEngine;

public class CardManager : MonoBehaviour
{
    private Player player;
    private Enemy enemy;

    static CardManager _instance = null;
    /// <summary>
    /// Reuses a CardManager already in the scene, or else creates one on a new GameObject, and runs
    /// init once for each lookup that sets the instance.
    /// </summary>
    static public CardManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(CardManager)) as CardManager;

                if (_instance == null)
                {
                    GameObject instOne = new GameObject("CardManager");
                    _instance = instOne.AddComponent(typeof(CardManager)) as CardManager;
                }

                if (_instance)
                    _instance.init();
            }

            return _instance;
        }
    }

    void init()
    {}

    public void initTeaminformation()
    {
    }

    public void initBattle()
    {
    }

    public void savePlayerData()
    {
    }

    public FormationType getFormationType()
    {
        return FormationType.f433;
    }

    public int getUserCardCount()
    {
        if (player != null)
            return player.m_CardList.Count;

        return 0;
    }

    public Card getUserCard(int idx)
    {
        if (player != null)
            return player.GetCard(idx);
        return null;
    }

    public Card getFormationCard(int line, int n)
    {
        // The line number is cast straight to eBATTLEPLAY_POSITION, so callers pass that enum's
        // underlying value.
        if (player != null)
            return player.GetFormationCard((eBATTLEPLAY_POSITION)line, n);
        return null;
    }

    public int getFormationCardCount(int line)
    {
        if (player != null)
            return player.GetFormationCardCont((eBATTLEPLAY_POSITION)line);
        return 0;
    }

    void OnApplicationQuit()
    {
        // Clearing the static on quit makes any later access find or create a fresh instance.
        _instance = null;
    }

    void Awake()
    {
        // Kept across scene loads, so the singleton outlives the scene it was found in.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public bool isFormationSetCard(int formationIdx)
    {
        return false;
    }

    public bool setFormationCard(int formationIdx, int cardIdx)
    {
        return false;
    }

    public void unFormationCard(Card card, int formationIdx)
    {}

    public Card getAceCard()
    {
        if (player != null)
            return player.GetAceCard();

        return null;
    }

    public Player getPlayer()
    {
        return player;
    }

    public Enemy getEnemy()
    {
        return enemy;
    }
}
