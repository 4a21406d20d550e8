/*
 * Builds floating damage and heal numbers on NGUI sprites and animates them until they fade. Init
 * must run first: it loads the red and green digit atlases and two number prefabs and creates the
 * lists. SetHitNumber writes the digits of a value into the chosen prefab's child sprites, then
 * clones that prefab under a given parent and files the clone as damage or heal. Each Update fades
 * and moves every clone and destroys it once any digit grows too faint.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIHitNumber : MonoBehaviour {

    /// <summary>
    /// Red and Green index both TypeStr and NumberAtlas, and SetHitNumber's type is used as this
    /// index, so type must be 0 or 1.
    /// </summary>
    const int Red = 0;
    const int Green = 1;

    // Use this for initialization
    void Awake () 
    { 
        
	}
    void Start(){

    }
	
	// Update is called once per frame
	public void Update () 
    {
        // Damage and heal clones are updated the same way and kept in separate lists.
        UpdateDamageList();
        UpdateHealList();
        
	}

    /// <summary>
    /// Both arrays hold two entries, one per colour, filled in Init.
    /// </summary>
    UIAtlas[] NumberAtlas;
    string[] TypeStr;

    /// <summary>
    /// Each list owns the clones it holds; an entry is destroyed and removed together.
    /// </summary>
    List<GameObject> DamageList;
    List<GameObject> HealList;

    /// <summary>
    /// These are the loaded prefabs themselves, not instances, so SetHitNumber edits them before
    /// cloning.
    /// </summary>
    GameObject HitNumberObject;
    GameObject HealNumberObject;
    public void Init()
    {
        DamageList = new List<GameObject>();
        HealList = new List<GameObject>();

        NumberAtlas = new UIAtlas[2];
        TypeStr = new string[2];

        TypeStr[Red] = "red";
        TypeStr[Green] = "green";

        for (int i = 0; i < 2; i++)
        {
            // The atlas path is built from the colour word, so each colour needs its own atlas
            // under that folder.
            NumberAtlas[i] = Resources.Load(string.Format("img/BattleScene/Number/{0}NumberAtlas", TypeStr[i]), typeof(UIAtlas)) as UIAtlas;
        }

        HitNumberObject = Resources.Load("HitNumberSprite") as GameObject;
        HealNumberObject = Resources.Load("HealNumberSprite") as GameObject;
    }

    public void SetHitNumber(GameObject inGameObject, ETEAM_SIDE inTeam,int inIndex, int type, int damage)
    {
        GameObject gameObject;

        // Type 0 picks the damage prefab; any other value picks the heal prefab.
        if (type == 0)
        {
            gameObject = HitNumberObject;
        }
        else
        {
            gameObject = HealNumberObject;
        }

        // Child sprites are read by index, and child 0 holds the ones digit.
        UISprite[] sprites = new UISprite[gameObject.transform.childCount];

        if (gameObject != null)
        {
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                GameObject child = gameObject.transform.GetChild(i).gameObject;

                if (child != null)
                {
                    sprites[i] = child.GetComponent<UISprite>();
                }
            }

            // 천단위
            int oneThousandUnit = 10000;
            // 앞자리 숫자가 있다
            bool isNoneNumber = false;
            // 몇단위인지
            int calcUnit = 0;

            if (NumberAtlas[type] != null)
            {
                // 받아온 대미지가 0일 때
                if (damage <= 0)
                {
                    // For zero or negative values every digit is hidden, then only child 0 shows
                    // the colour's zero sprite.
                    for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
                    {
                        sprites[i].enabled = false;
                    }

                    // 0을 표시하기위해 가장 앞번호는 표시해준다
                    sprites[0].enabled = true;
                    isNoneNumber = true;
                    sprites[0].spriteName = string.Format("{0}{1}", TypeStr[type], 0);
                }
                else
                {
                    // 아틀라스를 설정해준다.
                    for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
                    {
                        // Digits are taken from the highest place down, starting at ten-thousands
                        // for the last child. With five children and damage 1234: child 4 gets 0
                        // and is hidden, then children 3 to 0 show 1, 2, 3 and 4.
                        sprites[i].atlas = NumberAtlas[type];
                        calcUnit = (int)damage / (int)oneThousandUnit;
                        damage -= (oneThousandUnit * (int)calcUnit);
                        oneThousandUnit /= 10;

                        // 앞에 숫자가 없고 지금 숫자가 0 이면
                        if ((isNoneNumber == false) && (calcUnit == 0))
                        {
                            sprites[i].enabled = false;
                        }
                        else
                        {
                            sprites[i].enabled = true;
                            isNoneNumber = true;
                            sprites[i].spriteName = string.Format("{0}{1}", TypeStr[type], calcUnit);
                        }
                    }
                } 
            }
        }

        if (inGameObject != null)
        {
        // The clone copies the prefab as it was just edited, so the digits written above carry
        // over to it.
        GameObject clone = NGUITools.AddChild(inGameObject, gameObject);
        if (type == 0)
        {
            DamageList.Add(clone);
        }
        else
        {
            HealList.Add(clone);
        }
        }
    }

    void UpdateHealList()
    {
        float temp = 0.0f;
        float calcYPos;
        bool isBreak = false;
        // Alpha drops by 0.5 per second, so a digit starting at alpha 1 passes 0.3 after about 1.4
        // seconds.
        for (int i = 0; i < HealList.Count; i++)
        {
            for (int j = 0; j < HealList[i].transform.childCount; j++)
            {
                GameObject child = HealList[i].transform.GetChild(j).gameObject;

                if (child != null)
                {
                    UISprite childSprite = child.GetComponent<UISprite>();
                    childSprite.alpha -= Time.deltaTime * 0.5f;

                    if (childSprite.alpha < 0.3f)
                    {
                        // When one child is too faint, the whole number object is destroyed and i
                        // steps back so the next entry, now shifted into this slot, is not
                        // skipped.
                        Destroy(HealList[i]);
                        HealList.RemoveAt(i);
                        i--;
                        isBreak = true;
                        break;
                    }
                }
            }

            // A removed entry must not reach the movement code below, since its index now refers
            // to another object.
            if (isBreak)
            {
                isBreak = false;
                continue;
            }

            // Numbers at or above -250 ease toward -111, and those below -250 ease toward -510,
            // each with a smoothing time of 0.2 seconds.
            if (HealList[i].transform.localPosition.y < -250)
            {
                // temp is reset to zero on each Update and shared by every entry, so SmoothDamp
                // starts from zero velocity on each call.
                calcYPos = Mathf.SmoothDamp(HealList[i].transform.localPosition.y, -510, ref temp, 0.2f);
            }
            else
            {
                calcYPos = Mathf.SmoothDamp(HealList[i].transform.localPosition.y, -111, ref temp, 0.2f);
            }

            HealList[i].transform.localPosition = new Vector3(HealList[i].transform.localPosition.x, calcYPos, HealList[i].transform.localPosition.z);
        }
    }

    void UpdateDamageList()
    {
        float temp = 0.0f;
        float calcYPos;
        bool isBreak = false;

        for (int i = 0; i < DamageList.Count; i++)
        {
            for (int j = 0; j < DamageList[i].transform.childCount; j++)
            {
                GameObject child = DamageList[i].transform.GetChild(j).gameObject;

                if (child != null)
                {
                    UISprite childSprite = child.GetComponent<UISprite>();
                    childSprite.alpha -= Time.deltaTime * 0.5f;

                    if (childSprite.alpha < 0.3f)
                    {
                        Destroy(DamageList[i]);
                        DamageList.RemoveAt(i);
                        i--;
                        isBreak = true;
                        break;
                    }
                }
            }

            if (isBreak)
            {
                isBreak = false;
                continue;
            }

            // Same movement rule as the heal list: below -250 eases to -510, otherwise to -111.
            if (DamageList[i].transform.localPosition.y < -250)
            {
                calcYPos = Mathf.SmoothDamp(DamageList[i].transform.localPosition.y, -510, ref temp, 0.2f);
            }
            else
            {
                calcYPos = Mathf.SmoothDamp(DamageList[i].transform.localPosition.y, -111, ref temp, 0.2f);
            }

            DamageList[i].transform.localPosition = new Vector3(DamageList[i].transform.localPosition.x, calcYPos, DamageList[i].transform.localPosition.z);
        }
    }
}
