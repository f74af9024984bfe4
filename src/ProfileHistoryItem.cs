/*
 * Renders one history row. The title is a localized format string chosen by the entry type and
 * filled from DBManager lookups on the value. The date is the integer date turned into text by
 * Util with "/" as separator. SetNoHistoryItem blanks both labels for unused rows.
 */
using UnityEngine;


public class ProfileHistoryItem : MonoBehaviour
{
    public UILabel LabelTitle;
    public UILabel LabelDate;           

    //----------------------------------------
    // Public Function
    //----------------------------------------

    public void SetHistoryItem(ushort type, long value, int date)
    {
        LabelTitle.text     = GetHistoryTitle(type, value);
        LabelDate.text      = Util.GetDateByInt(date, "/");
    }

    public void SetNoHistoryItem()
    {
        LabelTitle.text     = string.Empty;
        LabelDate.text      = string.Empty;

    }

    //----------------------------------------
    // Private
    //----------------------------------------

    private string GetHistoryTitle(ushort type, long value)
    {
        string szResult = string.Empty;

        // Types outside the five handled cases fall through and leave the title empty.
        switch ((eHISTORY)type)
        {
            case eHISTORY.CARD:
                // For CARD the value is a character id; if no character is found, the title stays
                // empty.
                Character card = SingletonBehaviour<DBManager>.Instance.GetCharacter((int)value);
                if (card != null)
                {
                    string szLabel = GetCardValueName(card.Ch_Value);
                    string szCardName = SingletonBehaviour<DBManager>.Instance.GetText(card.Ch_Name_ID_Symbol);
                    string szSuperRare = SingletonBehaviour<DBManager>.Instance.GetText("superrare_card");

                    // The "history_card" format receives the rarity label, card name and super
                    // rare text as arguments 0, 1 and 2.
                    szResult = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("history_card"), szLabel, szCardName, szSuperRare);
                }
                break;


            case eHISTORY.RAID_LV50:
            {
                // For the match-based types the value is a match id, and the translated match name
                // is passed as argument 0.
                Match gMatch    = SingletonBehaviour<DBManager>.Instance.GetGameMatch((int)value);
                string szMatch  = SingletonBehaviour<DBManager>.Instance.GetText(gMatch.match_na_id_Symbol);

                // The three raid cases share the "history_raid" format and differ only in the
                // level passed as argument 1: 50, 100 or 150.
                int nLv = 50;
                szResult = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("history_raid"), szMatch, nLv);
                break;

            }

            case eHISTORY.SMATCH:
            {
                Match gMatch    = SingletonBehaviour<DBManager>.Instance.GetGameMatch((int)value);
                string szMatch  = SingletonBehaviour<DBManager>.Instance.GetText(gMatch.match_na_id_Symbol);
                
                // SMATCH uses its own format, which takes only the match name.
                szResult = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("history_smatch"), szMatch);
                break;
            }

            case eHISTORY.RAID_LV100:
            {
                Match gMatch    = SingletonBehaviour<DBManager>.Instance.GetGameMatch((int)value);
                string szMatch  = SingletonBehaviour<DBManager>.Instance.GetText(gMatch.match_na_id_Symbol);
            
                int nLv = 100;
                szResult = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("history_raid"), szMatch, nLv);
                break;
            }
                
            case eHISTORY.RAID_LV150:
            {
                Match gMatch    = SingletonBehaviour<DBManager>.Instance.GetGameMatch((int)value);
                string szMatch  = SingletonBehaviour<DBManager>.Instance.GetText(gMatch.match_na_id_Symbol);
                
                int nLv = 150;
                szResult = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("history_raid"), szMatch, nLv);
                break;
            }
        }

        return szResult;
    }

    private string GetCardValueName(int CardValue)
    {
        // Only card values 5, 6 and 7 have a rarity label; any other value puts an empty string
        // into the title.
        switch (CardValue)
        {
            case 5: return SingletonBehaviour<DBManager>.Instance.GetText("card_rare5");
            case 6: return SingletonBehaviour<DBManager>.Instance.GetText("card_rare6");
            case 7: return SingletonBehaviour<DBManager>.Instance.GetText("card_rare7");
        }

        return string.Empty;
    }
}
