/*
 * Keeps the pet tables and one PetAttribute per pet, reached through a lazily created shared
 * instance. Initialize must run before anything else: it stores the host callbacks, loads the
 * "PetConfig" table, builds the attributes in table order and records which pet is on board. Pets
 * are addressed either by item id from 31 or by index from 0, and GetPetIndex folds both into an
 * index, so each table lookup relies on the arrays being in pet order. Ownership is read from
 * ItemManager counts, and evolution spends fragment items before calling Save on the attribute.
 */
using System.Collections.Generic;

namespace PetSystem { }

public class PetManager
{
    const int FIRST_PET_ID = 31;

    static PetManager _instance;
    public static PetManager SharedPetManager()
    {
        if (_instance == null) _instance = new PetManager();
        return _instance;
    }

    public PetConfigs m_PetConfigs;
    public PetInf mPetInf;
    /// <summary>
    /// This holds the item id of the pet on board, not its index, or -1; Initialize sets it from
    /// the attributes' m_IsOnBoat flags.
    /// </summary>
    public int m_OnBoatPetId = -1;
    public bool IsPetAtlasLoad;
    List<PetAttribute> m_PetAttributes = new List<PetAttribute>();

    public void Initialize(PetInf petInf)
    {
        mPetInf = petInf;
        FileUtil.loadConfig<PetConfigs>("PetConfig", ref m_PetConfigs);
        m_PetAttributes.Clear();
        // It is reset before the loop, so a reload with no pet on board leaves -1; if several pets
        // are flagged, the last one in table order wins.
        m_OnBoatPetId = -1;
        foreach (PetConfig config in m_PetConfigs.m_PetConfigArr)
        {
            PetAttribute attribute = new PetAttribute(config);
            m_PetAttributes.Add(attribute);
            if (attribute.m_IsOnBoat) m_OnBoatPetId = int.Parse(config.m_PetId);
        }
    }

    // Pets are reached both by item id (31 and up) and by index from 0.
    int GetPetIndex(int id)
    {
        // For example, 33 gives index 2 and 2 stays 2. An index of 31 or more cannot be passed,
        // because it would be read as an item id.
        return id >= FIRST_PET_ID ? id - FIRST_PET_ID : id;
    }

    int GetPetIndex(string petId)
    {
        return GetPetIndex(int.Parse(petId));
    }

    public int GetPetCount()
    {
        return m_PetConfigs.m_PetConfigArr.Length;
    }

    public PetAttribute GetPetAttribute(int id)
    {
        return m_PetAttributes[GetPetIndex(id)];
    }

    public Item GetPetItem(int id)
    {
        // Going through the index lets an index and an item id reach the same item: both 2 and 33
        // fetch item 33.
        return ItemManager.instance.GetItem(GetPetIndex(id) + FIRST_PET_ID);
    }

    public Item GetPetItem(string petId)
    {
        return GetPetItem(int.Parse(petId));
    }

    public Item GetItemById(int itemId)
    {
        return ItemManager.instance.GetItem(itemId);
    }

    public PetBuff GetPetBuff(string petId)
    {
        return m_PetConfigs.m_PetBuffArr[GetPetIndex(petId)];
    }

    public PetSkill GetPetSkill(string petId)
    {
        return m_PetConfigs.m_PetSkillArr[GetPetIndex(petId)];
    }

    public PetLevel GetPetLevls(int levelId)
    {
        // levelId counts from 1, so 1 reads element 0 and 0 would read index -1.
        return m_PetConfigs.m_PetLevelArr[levelId - 1];
    }

    // What the evolution from evoLevel needs; null at the top evolution level.
    public PetEvolutionData GetNextPetEvoData(int petId, int evoLevel)
    {
        PetEvolutionData[] steps = m_PetConfigs.m_PetEvolutionArr[GetPetIndex(petId)];
        // evoLevel counts from 1, so level 1 reads steps[0]. With 3 steps, evoLevel 4 returns null
        // and evoLevel 0 is out of range.
        return evoLevel <= steps.Length ? steps[evoLevel - 1] : null;
    }

    public bool IsAllPetGot()
    {
        for (int i = 0; i < GetPetCount(); i++)
        {
            // The index i passed here becomes item id i + 31 in GetPetItem; an empty table returns
            // true.
            if (GetPetItem(i).Count <= 0) return false;
        }
        return true;
    }

    public Item GetPetFoodItem(PetFood food)
    {
        return ItemManager.instance.GetItem(food.m_ItemId);
    }

    // The selected pet is the one on board, by index from 0; -1 when none is.
    public int GetSelectedPetId()
    {
        // The index is returned because m_OnBoatPetId holds an item id: an on-board pet 32 gives
        // 1.
        return m_OnBoatPetId == -1 ? -1 : GetPetIndex(m_OnBoatPetId);
    }

    // The pet offered in the run: the first one not owned yet, -1 when all are.
    public int GetPushPetID()
    {
        for (int i = 0; i < GetPetCount(); i++)
        {
            // This returns an item id, unlike GetSelectedPetId: with pets 31 and 32 owned and 33
            // not, it returns 33.
            if (GetPetItem(i).Count <= 0) return i + FIRST_PET_ID;
        }
        return -1;
    }

    public void CurPetLevelUpTo(int level)
    {
        // This needs a pet on board; otherwise GetSelectedPetId gives -1, which is not a valid
        // list index.
        GetPetAttribute(GetSelectedPetId()).Level = level;
    }

    // Normal mode needs the level, then the fragments (spent); Advanced (already paid) needs neither.
    public EvoResult PetEvolve(int petId, EvoMode mode)
    {
        PetAttribute attribute = GetPetAttribute(petId);
        if (mode == EvoMode.Normal)
        {
            // Normal mode needs the pet to be below its top evolution level, because at the top
            // data is null.
            PetEvolutionData data = GetNextPetEvoData(petId, attribute.m_EvoLevel);
            if (attribute.Level < data.m_RequiredLevel) return EvoResult.NonQualified;
            // The level check runs before UseItem, so a pet that is not yet qualified never
            // reaches the fragment spend.
            if (!ItemManager.instance.UseItem(attribute.m_Config.upgradeFragmentId, data.m_RequiredCount)) return EvoResult.InsufficientPet;
        }
        // Advanced mode skips both checks and comes straight here.
        attribute.m_EvoLevel++;
        attribute.Save();
        return EvoResult.Success;
    }

    public EvoResult PetEvolveToMax(int petId)
    {
        PetAttribute attribute = GetPetAttribute(petId);
        // This jumps straight to the config's maximum, with no requirement or cost, whatever the
        // current level is.
        attribute.m_EvoLevel = attribute.m_Config.m_MaxEvoLevel;
        attribute.Save();
        return EvoResult.Success;
    }
}
