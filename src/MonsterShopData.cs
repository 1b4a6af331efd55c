/*
 * A component that holds a MonsterData and forwards Load and Save to it.
 */
using UnityEngine;

public class MonsterShopData : MonoBehaviour
{
    public MonsterData monsterData;

    public void Load()
    {
        monsterData.Load();
    }
    public void Save()
    {
        monsterData.Save();
    }
}
