/*
 * Static helpers that turn an item ID into localized display text or a sprite resource name. Each
 * public method first looks the item up with DataItem.GetByID, then pulls localized text from
 * RPGMLocalization. Item names come from the ABILITY table, and stat and skill wording from the
 * OPTION table. A missing item is logged. It then yields an empty string from GetItemName and
 * GetAbilityString, and null from GetSkillString and GetItemSpriteName.
 */
using UnityEngine;
public class ItemAbility
{
    
    /// <summary>
    /// No instance can be created from outside, so every use goes through the static methods.
    /// </summary>
    private ItemAbility()
    {

    }


    ~ItemAbility()
    {

    }

    /// <summary>
    /// Resolves the item's name key through the ABILITY localization table. An unknown ID logs and
    /// returns an empty string.
    /// </summary>
    public static string GetItemName(int itemIndex)
    {
        DataItem data = DataItem.GetByID(itemIndex);
        if( data == null )
        {
            Debug.Log( "Not Found Item : [ITEM ID]" + itemIndex );
            return string.Empty;
        }

        string itemName = data.GetItemName();
        string name = RPGMLocalization.instance.Get((int)LOCALIZE_TYPE.ABILITY, itemName);

        return name;
   
    }

    /// <summary>
    /// Looks up a key in the OPTION table, which holds the stat and skill templates used below.
    /// </summary>
    private static string GetLocalizeString(string id)
    {
        return RPGMLocalization.instance.Get((int)LOCALIZE_TYPE.OPTION, id);
    }

    /// <summary>
    /// Returns null for an unknown item, and an empty string when the skill code is null or none of
    /// the five codes. Each code appends at most one string.
    /// </summary>
    public static string GetSkillString(int itemIndex , int itemParameter)
    {
        string description = string.Empty;
        
        DataItem data = DataItem.GetByID(itemIndex);
        if (data == null)
        {
            Debug.Log("Not Found Item : [ITEM ID]" + itemIndex);
            return null;
        }

        if( data.GetSkillCode() != null )
        {
            // For the three graded skills, parameter 5 selects the _SPECIAL text with no number.
            // Parameter 6 fills the template with 5. Any other value fills it with the parameter
            // itself: SK_It0000 with 3 gives the ENHANCE text with {0} = 3.
            if (data.GetSkillCode() == "SK_It0000")
            {
                if( itemParameter == 5 )
                {
                    description += GetLocalizeString("STR_ITEM_ABILITY_SKILL_ENHANCE_SPECIAL");
                }
                else if (itemParameter == 6)
                {
                    description += string.Format(GetLocalizeString("STR_ITEM_ABILITY_SKILL_ENHANCE"), 5);
                }
                else
                {
                    description += string.Format(GetLocalizeString("STR_ITEM_ABILITY_SKILL_ENHANCE"), itemParameter);
                }
            }
            else if (data.GetSkillCode() == "SK_It0001")
            {
                if (itemParameter == 5)
                {
                    description += GetLocalizeString("STR_ITEM_ABILITY_SKILL_HEXPROOF_SPECIAL");
                }
                else if (itemParameter == 6)
                {
                    description += string.Format(GetLocalizeString("STR_ITEM_ABILITY_SKILL_HEXPROOF"), 5);
                }
                else
                {
                    description += string.Format(GetLocalizeString("STR_ITEM_ABILITY_SKILL_HEXPROOF"), itemParameter);
                }
            }
            else if (data.GetSkillCode() == "SK_It0002")
            {
                // COLDBLOOD and CHANCE have no special cases and always show the parameter.
                description += string.Format(GetLocalizeString("STR_ITEM_ABILITY_SKILL_COLDBLOOD"), itemParameter);
            }
            else if (data.GetSkillCode() == "SK_It0003")
            {
                description += string.Format(GetLocalizeString("STR_ITEM_ABILITY_SKILL_CHANCE"), itemParameter);
            }
            else if (data.GetSkillCode() == "SK_It0004")
            {
                if (itemParameter == 5)
                {
                    description += GetLocalizeString("STR_ITEM_ABILITY_SKILL_RAMPAGE_SPECIAL");
                }
                else if (itemParameter == 6)
                {
                    description += string.Format(GetLocalizeString("STR_ITEM_ABILITY_SKILL_RAMPAGE"), 5);
                }
                else
                {
                    description += string.Format(GetLocalizeString("STR_ITEM_ABILITY_SKILL_RAMPAGE"), itemParameter);
                }
            }

        }
        return description;
    }

    /// <summary>
    /// Lists each stat greater than zero as one line, in a fixed order. Zero or negative stats are
    /// omitted, and each line keeps its trailing newline. Example: Str 5 and Def 10 give
    /// "&lt;STR&gt; +5\n&lt;DEF&gt; +10%\n".
    /// </summary>
    public static string GetAbilityString( int itemIndex , int itemParameter )
    {
        string description = string.Empty;
        
        DataItem data = DataItem.GetByID(itemIndex);
        if( data == null )
        {
            Debug.Log( "Not Found Item : [ITEM ID]" + itemIndex );
            return string.Empty;
        }
        
        // The attributes, ATK, MPOW and HP print as plain additions.
        if( data.GetStr() > 0 )
        {
            description += string.Format("{0} +{1}\n", GetLocalizeString("STR_ITEM_ABILITY_STR"), data.GetStr());
        }
        
        if( data.GetDex() > 0 )
        {
            description += string.Format("{0} +{1}\n", GetLocalizeString("STR_ITEM_ABILITY_DEX"), data.GetDex());
        }
        
        if( data.GetAgi() > 0 )
        {
            description += string.Format("{0} +{1}\n", GetLocalizeString("STR_ITEM_ABILITY_AGI"), data.GetAgi());
        }
        
        if( data.GetInt() > 0 )
        {
            description += string.Format("{0} +{1}\n", GetLocalizeString("STR_ITEM_ABILITY_INT"), data.GetInt());
        }
        
        if( data.GetWis() > 0 )
        {
            description += string.Format("{0} +{1}\n", GetLocalizeString("STR_ITEM_ABILITY_WIS"), data.GetWis());
        }
        
        if( data.GetCon() > 0 )
        {
            description += string.Format("{0} +{1}\n", GetLocalizeString("STR_ITEM_ABILITY_CON"), data.GetCon());
        }
        
        
        
        if( data.GetAtk() > 0 )
        {
            description += string.Format("{0} +{1}\n", GetLocalizeString("STR_ITEM_ABILITY_ATK"), data.GetAtk());
        }
        
        if( data.GetMpow() > 0 )
        {
            description += string.Format("{0} +{1}\n", GetLocalizeString("STR_ITEM_ABILITY_MPOW"), data.GetMpow());
        }
        
        if( data.GetHP() > 0 )
        {
            description += string.Format("{0} +{1}\n", GetLocalizeString("STR_ITEM_ABILITY_HP"), data.GetHP());
        }
        
        
        
        // From DEF onward every value prints with a percent sign.
        if( data.GetDef() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_DEF"), data.GetDef());
        }
        
        
        
        if( data.GetAS() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_AS"), data.GetAS());
        }
        
        if( data.GetCS() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_CS"), data.GetCS());
        }
        
        if( data.GetAR() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_AR"), data.GetAR());
        }
        
        if( data.GetDodge() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_DODGE"), data.GetDodge());
        }
        
        if ( data.GetMentality() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_MENTALITY"), data.GetMentality());
        }
        
        if( data.GetRFire() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_FIRE_RESIST"), data.GetRFire());
        }
        
        if( data.GetRCold() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_COLD_RESIST"), data.GetRCold());
        }
        
        if( data.GetRHoly() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_HOLY_RESIST"), data.GetRHoly());
        }
        
        if( data.GetRDark() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_DARK_RESIST"), data.GetRDark());
        }
        
        if( data.GetRArcane() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_ARCANE_RESIST"), data.GetRArcane());
        }
        
        if( data.GetRNature() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_NATURE_RESIST"), data.GetRNature());
        }
        
        // The all-resist bonus prints on its own line, in addition to any individual resistances.
        if( data.GetAllRes() > 0 )
        {
            description += string.Format("{0} +{1}%\n", GetLocalizeString("STR_ITEM_ABILITY_ALL_RESIST"), data.GetAllRes());
        }

		return description;
    }

    /// <summary>
    /// Returns the item's image resource name. An ID of -1 returns null without a lookup or a log,
    /// and an unknown ID logs and returns null.
    /// </summary>
    public static string GetItemSpriteName( int itemIndex )
    {
        // 찾는 아이템이 없음.
        if (itemIndex == -1)
        {
            return null;
        }

        DataItem data = DataItem.GetByID(itemIndex);
        if (data == null)
        {
            Debug.Log("Not Found Item : [ITEM ID]" + itemIndex);
            return null;
        }

        return data.GetImageResource();
    }
}
