using UnityEngine;

/// <summary>
/// Every saved key is this monster's name plus a suffix, so two monsters with the same name share
/// one save.
/// </summary>
[System.Serializable]
public class MonsterData
{
    public string name;
    public TypeElements type;
    public bool isBuy;
    public int price;
    public int level;
    public float hungryPercent;
    public float moodPercent;
    public int trainPercent;
    public int[] pricesLevel;

    public MonsterData()
    {
    }

    [ContextMenu("Save")]
    public void Save()
    {
        PlayerPrefs.SetInt(name + "buy", (isBuy) ? 1 : 0);
        PlayerPrefs.SetFloat(name + "hungry", hungryPercent);
        PlayerPrefs.SetFloat(name + "mood", moodPercent);
        PlayerPrefs.SetInt(name + "train", trainPercent);
        PlayerPrefs.SetInt(name + "level", level);
        PlayerPrefs.SetInt(name + "price", price);
    }
    public void Load()
    {
        // A missing "firstLoad" key reads as 0, so this branch runs once per name. It seeds hunger
        // and mood at 100 and leaves buy state, training and level at their current values.
        if (PlayerPrefs.GetInt(name + "firstLoad") == 0)
        {
            //Первая настройка игрока
            PlayerPrefs.SetInt(name + "firstLoad", 1);
            hungryPercent = 100;
            moodPercent = 100;
            PlayerPrefs.SetFloat(name + "hungry", (int)hungryPercent);
            PlayerPrefs.SetFloat(name + "mood", (int)moodPercent);
            PlayerPrefs.SetInt(name + "price", price);
        }
        else
        {
            // An isBuy that is already true before loading is written back to prefs instead of
            // being replaced by the stored value.
            if (!isBuy)
            {
                isBuy = PlayerPrefs.GetInt(name + "buy") == 1;
            }
            else
            {
                PlayerPrefs.SetInt(name + "buy", 1);
            }

            hungryPercent = PlayerPrefs.GetFloat(name + "hungry");
            moodPercent = PlayerPrefs.GetFloat(name + "mood");
            trainPercent = PlayerPrefs.GetInt(name + "train");
            level = PlayerPrefs.GetInt(name + "level");
            price = PlayerPrefs.GetInt(name + "price");
        }

    }

    public void LoadHungryMood()
    {
        hungryPercent = PlayerPrefs.GetFloat(name + "hungry");
        moodPercent = PlayerPrefs.GetFloat(name + "mood");
    }

    #region Level
    //Почти максимальный уровень
    public bool IsComplite()
    {
        // From level 4 GetNextPrice returns -1 instead of reading pricesLevel[5]. Below that,
        // pricesLevel needs at least level + 2 entries.
        return level >= 4;
    }


    //Получить цену следующего уровня
    public int GetNextPrice()
    {
        if (!IsComplite())
            return pricesLevel[level + 1];
        else
            return -1;
    }
    #endregion

    public bool AddMoodPercent(int add)
    {
        // The stored mood is reread first, so it wins over this field. Nothing changes once mood
        // is 100 or more. The result is clamped to 0..100 and saved truncated: 42.7 + 0 saves 42.
        moodPercent = PlayerPrefs.GetFloat(name + "mood");
        if (moodPercent < 100)
        {
            moodPercent += add;
            if (moodPercent > 100)
                moodPercent = 100;

            if (moodPercent < 0)
                moodPercent = 0;
            PlayerPrefs.SetFloat(name + "mood", (int)moodPercent);

            return true;
        }
        else
        {
            return false;
        }
    }

    public bool AddHungry(int add)
    {
        // Same rules as mood: 95 + 10 saves 100, and a full monster eats nothing and returns false;
        // costs (negative amounts) apply to a full monster too. The eat sound plays only for
        // positive amounts.
        hungryPercent = PlayerPrefs.GetFloat(name + "hungry");
        if (hungryPercent < 100 || add < 0)
        {
            //Если еще не сытый добавляем сытости и звук едения. Иначе не едим.
            if (add > 0)
            {
                SoundController.instance.Play("eat");
            }

            hungryPercent += add;
            if (hungryPercent > 100)
                hungryPercent = 100;

            if (hungryPercent < 0)
                hungryPercent = 0;
            PlayerPrefs.SetFloat(name + "hungry", (int)hungryPercent);

            return true;
        }
        else {
            return false;
        }
    }

    public bool AddTrain(int addCount)
    {

        level = PlayerPrefs.GetInt(name + "level");
        price = PlayerPrefs.GetInt(name + "price");
        // Level and price are reloaded from prefs, and training points are added only below level
        // 5.
        if (level < 5)
        {
            trainPercent += addCount;
            PlayerPrefs.SetInt(name + "train", trainPercent);
        }
        return false;
    }

    public int AddLevel()
    {
        level = PlayerPrefs.GetInt(name + "level");
        if (level < 5)
        {
            level += 1;
        }

        // The level is saved and its element points are applied on every call, even when already
        // capped at 5. pricesLevel must have an entry at every reachable level.
        PlayerPrefs.SetInt(name + "level", level);
        //Увеличиваем характеристики элементов у моба
        MobCharacteristics.RobPointsElement(type, pricesLevel[level]);
        return level;
    }

    public float GetProgressTrain(int pointsElements)
    {
        // This is the fraction of the next level's price reached, capped at 1; at level 5 it is 1.
        // For example, 30 points against 120 gives 0.25.
        float p = level < 5 ? (float)pointsElements / pricesLevel[level + 1] : 1;
        if (p > 1)
            p = 1;
        return p;
    }

    public bool IsLevelUp(int points)
    {
        if (level < 5)
            return pricesLevel[level + 1] <= points;
        else
            return false;

    }
}
