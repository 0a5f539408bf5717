/*
 * Tests the pet feature inside the game test harness. A shared base class sends console output
 * into a log, starts the start scene with chosen pets saved on board, and builds panels, model
 * managers and listeners that record upgrade events and payment results. Four test classes use it
 * to drive pet attributes, upgrade and evolution, the pet panels, model loading and the pet
 * interface, then assert on item counts, saved player values, panel widgets and the captured log.
 * Dispose resets the test payment flag and the console before the base teardown runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Pets: attributes, upgrade and evolution, the pet panels, the pet models and the pet interface.
public abstract class PetTest : GameTest, IDisposable
{
    /// <summary>
    /// Stays null until Begin runs, so any test that reads it must call Begin first.
    /// </summary>
    protected PetManager pets;
    /// <summary>
    /// Collects everything written to Console during the test; NoException and the log assertions
    /// read it.
    /// </summary>
    protected StringWriter log = new StringWriter();
    /// <summary>
    /// Field initializers run before the constructor body, so this holds the previous writer before
    /// the constructor swaps in the log.
    /// </summary>
    readonly TextWriter stdout = Console.Out;

    protected PetTest() { Console.SetOut(log); }

    /// <summary>
    /// Because the class lists IDisposable itself, the interface call lands on this method even
    /// though it hides the base one. The payment flag is reset and the console restored before the
    /// base teardown runs.
    /// </summary>
    public new void Dispose()
    {
        PaymentSdk.SetPaidForTest(false);
        Console.SetOut(stdout);
        base.Dispose();
    }

    protected static UIManager UI { get { return UIManager.instance; } }
    protected static Item Item(int id) { return ItemManager.instance.GetItem(id); }
    protected static void Add(int id, int count) { ItemManager.instance.AddItem(id, count); }
    /// <summary>
    /// Passes only if nothing logged the text "[Exception]" since the constructor redirected the
    /// console.
    /// </summary>
    protected void NoException() { Assert.DoesNotContain("[Exception]", log.ToString()); }

    // The start scene after its first frame (DataController.Start initialises the pets) with the
    // activity manager that upgrades count into; onBoat pets are saved on board before.
    protected void Begin(params int[] onBoat)
    {
        // The key is the prefix plus the id. For example, 31 gives "PetAttribute.m_IsOnBoat31",
        // the same key the tests read back later.
        foreach (int id in onBoat)
            PlayerUtils.Save("PetAttribute.m_IsOnBoat" + id, 1);
        MakeStartScene();
        // Created before the frame runs so it exists when the scene's start logic runs.
        Make("Activity", typeof(ActiveValueManager));
        Frames(1);
        pets = PetManager.SharedPetManager();
    }

    protected static T Widget<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        // A new GameObject always carries a Transform, so Widget<Transform> returns that one
        // instead of trying to add a second.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // A panel under the UI root as its prefab would be: hidden until shown, a widget in each
    // widget field (five in a list).
    protected static T Panel<T>(string name) where T : Component
    {
        Transform t = Widget<Transform>(name, UI.transform);
        // The object is deactivated before AddComponent, and Unity does not call Awake on
        // components of inactive objects, so the panel's own setup waits until it is shown.
        t.gameObject.SetActive(false);
        T panel = t.gameObject.AddComponent<T>();
        // Only public instance fields are filled; private and static ones stay as the panel leaves
        // them.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // For an array field, the widget type is the element type.
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Fields that are not Unity objects, such as strings or numbers, are left alone.
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
                continue;
            // Array fields get five parts and single fields get one. For example, a UISprite[]
            // star row becomes five child sprites, which Stars turns into a five-character string.
            Array parts = Array.CreateInstance(type, f.FieldType.IsArray ? 5 : 1);
            for (int i = 0; i < parts.Length; i++)
            {
                Transform part = Widget<Transform>(f.Name, t);
                // A GameObject field receives the child itself. A component field receives the
                // child's existing component or a newly added one, so a Transform field reuses the
                // child's transform.
                parts.SetValue(type == typeof(GameObject) ? part.gameObject : part.GetComponent(type) ?? part.gameObject.AddComponent(type), i);
            }
            // A single field takes element 0 of the one-element array.
            f.SetValue(panel, f.FieldType.IsArray ? parts : parts.GetValue(0));
        }
        return panel;
    }

    // The model manager as the scene holds it (empty model lists).
    protected PetModelManager Models(bool local)
    {
        PetModelManager models = Make("PetModelManager", typeof(PetModelManager)).GetComponent<PetModelManager>();
        // Set before the frame so the manager's start logic sees the chosen mode; the model list
        // starts empty.
        models.isLoadLocal = local;
        models.m_PetModels = new GameObject[0];
        Frames(1);
        return models;
    }

    // The art of a pet's UI container.
    protected GameObject UIPrefab()
    {
        GameObject prefab = Make("Pet_UI", typeof(PetAnimsCtrl), typeof(PetModelCtrl));
        // The controller gets an empty models array rather than null.
        prefab.GetComponent<PetModelCtrl>().models = new GameObject[0];
        return prefab;
    }

    protected static List<int> Changes()
    {
        List<int> changes = new List<int>();
        // The event carries petId as a string; it is parsed so each change appears as an int, and
        // each event adds one entry. The listener is never removed here.
        GameEventDispatcher.addListener("PetUpgradeChangeEventTag", (s, e) => changes.Add(int.Parse(((PetUpgradeChangeEvent)e).petId)));
        return changes;
    }

    // Each pay result as price id * 10 + result code.
    protected static List<int> PayResults()
    {
        List<int> results = new List<int>();
        // Worked example: 533 is price 53 with result 3, and 4063 is price 406 with result 3. The
        // same price can show different last digits between unpaid and paid runs, such as 4063 and
        // 4061.
        PaymentManager.instance.onPayResult += (request, result, charge, added) => results.Add(charge * 10 + result);
        return results;
    }
}

public class PetAttributeTests : PetTest
{
    [Fact]
    public void AttributesComeFromThePetItemTheSavesAndTheConfig()
    {
        // These saves for pet 32 are written before Begin, so the attribute loads them. Pet 33
        // gets no saves and is expected to show evo level 1 and not on board.
        PlayerUtils.Save("PetAttribute.m_Exp32", 7);
        PlayerUtils.Save("PetAttribute.m_Age32", 3);
        PlayerUtils.Save("PetAttribute.m_EvoLevel32", 2);
        Begin(32);
        PetAttribute pet = pets.GetPetAttribute(32), other = pets.GetPetAttribute(33);

        Assert.Equal(new object[] { 7, 3, true, 2, 1, false, 1 }, new object[] { pet.m_Exp, pet.m_Age, pet.m_IsOnBoat, pet.m_EvoLevel, other.m_EvoLevel, other.m_IsOnBoat, pets.GetSelectedPetId() });
        // Level is read from and written to the pet's item: upgrading the item changes pet.Level,
        // and setting Level changes the item.
        ItemManager.instance.UpgradeItemTo(32, 3);
        Assert.Equal(3, pet.Level);
        pet.Level = 4;
        Assert.Equal(4, Item(32).Level);

        Assert.Equal(0.2f, pet.GetBuffBonus(3), 5);
        Assert.Equal(new[] { 26f, 24f }, new[] { pet.GetSkillCD(3), pet.GetSkillCD() });
        // Values expected from the config for pet 32 at its saved evo level 2.
        Assert.Equal(new[] { 5, 5, 3, 405, 406 }, new[] { pet.GetMaxLevel(), pet.GetMaxEvoLevel(), pet.GetEvoTargetLevel(2), pet.GetEvoPriceId(), pet.GetOneKeyEvoPrice() });
        Item cost = pet.GetChargeCostItem();
        Assert.Equal(new[] { 52, 10 }, new[] { cost.itemId, cost.Count });
    }

    [Fact]
    public void UpgradeSpendsItsPriceCountsActivityCarriesProgressIntoALevelAndBuysTheShortfall()
    {
        Begin();
        PetAttribute pet = pets.GetPetAttribute(31);
        List<int> changes = Changes();
        List<int> payments = PayResults();
        // Gives 350 coins. Three buys leave 50, so each count at level 1 cost 100.
        Add(2, 350);

        // The third count carries progress into a level: the level goes from 1 to 2 and the count
        // resets to 0.
        for (int i = 0; i < 3; i++)
            pet.OnBuyUpgradeCount();
        Assert.Equal(new[] { 2, 0, 50 }, new[] { pet.Level, pet.UpgradeCount, Item(2).Count });
        Assert.Equal(new[] { 31, 31, 31 }, changes);
        // Each bought count adds 14 activity points.
        Assert.Equal(3 * 14, ActiveValueManager.instance.ActiveValue);

        pet.OnBuyUpgradeCount();   // level 2 costs 200 coins; coins are bought at price 53
        // With only 50 coins and no payment, the purchase records one result and nothing else
        // changes.
        Assert.Equal(new[] { 533 }, payments);
        Assert.Equal(new[] { 2, 0, 50 }, new[] { pet.Level, pet.UpgradeCount, Item(2).Count });
        PaymentSdk.SetPaidForTest(true);
        pet.OnBuyUpgradeCount();
        // Once paid, the shortfall is bought and coins remain at 50. The count of 1 is also saved
        // under "UIPetUpgradeCount31".
        Assert.Equal(new[] { 1, 50, 1 }, new[] { pet.UpgradeCount, Item(2).Count, PlayerUtils.GetInt("UIPetUpgradeCount31") });

        ItemManager.instance.UpgradeItemTo(31, 4);   // level 4 costs 40 diamonds: counts as spending diamonds too
        Add(1, 40);
        int diamonds = Item(1).Count, points = ActiveValueManager.instance.ActiveValue;
        pet.OnBuyUpgradeCount();
        // A diamond price adds 16 points on top of the 14 for the count.
        Assert.Equal(new[] { diamonds - 40, points + 16 + 14 }, new[] { Item(1).Count, ActiveValueManager.instance.ActiveValue });
        NoException();
    }

    [Fact]
    public void EvolutionAndOneKeyUpgradeChangeNothingUnpaidAndEvolveAndSaveWhenPaid()
    {
        Begin();
        PetAttribute pet = pets.GetPetAttribute(31);
        List<int> changes = Changes();
        List<int> payments = PayResults();
        Add(2, 100);
        // 100 coins buy one count, so UpgradeCount starts at 1 and one change event is recorded.
        pet.OnBuyUpgradeCount();

        pet.AddEvoLevel(PayPos.None);        // 100 diamonds, 10 held: buys them
        pet.OneKeyUpgradePet(PayPos.None);   // 10 yuan
        Assert.Equal(new[] { 13, 4063 }, payments);
        // Both unpaid attempts only record a pay result. Evo level, level and count stay put, and
        // the change list still holds only the earlier event.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { pet.m_EvoLevel, pet.Level, pet.UpgradeCount, changes.Count });

        PaymentSdk.SetPaidForTest(true);
        pet.OneKeyUpgradePet(PayPos.None);
        // Paid one-key upgrade raises both evo level and level to 2, clears the count, adds a
        // change event and saves the evo level.
        Assert.Equal(new[] { 2, 2, 0, 2, 2 }, new[] { pet.m_EvoLevel, pet.Level, pet.UpgradeCount, changes.Count, PlayerUtils.GetInt("PetAttribute.m_EvoLevel31") });

        PaymentSdk.SetPaidForTest(false);
        Add(1, 90);
        pet.AddEvoLevel(PayPos.None);
        // 90 added to the 10 held makes exactly 100, so evolution spends all diamonds without a
        // payment and raises the level to 3 as well.
        Assert.Equal(new[] { 3, 3, 0, 3 }, new[] { pet.m_EvoLevel, pet.Level, Item(1).Count, PlayerUtils.GetInt("PetAttribute.m_EvoLevel31") });
    }
}

public class PetPanelTests : PetTest
{
    EvolveUI evolve;
    EvolveTipUI tip;
    CheckPetUI check;

    /// <summary>
    /// The tests use index 0 for the pet whose evolution they check.
    /// </summary>
    PetAttribute Pet { get { return pets.GetPetAttribute(0); } }
    /// <summary>
    /// A lit star sprite maps to "*" and any other to "-", so evo level 2 on a five-star row reads
    /// "**---".
    /// </summary>
    string Stars(UISprite[] row) { return string.Concat(Array.ConvertAll(row, s => s.spriteName == "sj_shixing" ? "*" : "-")); }

    // Pet 31 on board with its models; the evolve, tip and check panels as their prefabs hold them.
    void PetPanels(bool local = true)
    {
        Begin(31);
        // The UI container goes into slot 0 of a manager created in the chosen local or remote
        // mode.
        Models(local).m_PetPrefabs[0] = UIPrefab();
        evolve = Panel<EvolveUI>(EvolveUI.name);
        // Both model slots are cleared so the test can see the panel create new models under the
        // two positions.
        evolve.nowModel = evolve.nextModel = null;
        tip = Panel<EvolveTipUI>(EvolveTipUI.Name);
        check = Panel<CheckPetUI>(CheckPetUI.Name);
    }

    [Fact]
    public void EvolvePanelShowsThePetEvolvesOrOpensTheTipAndClosesIntoThePetPanel()
    {
        PetPanels();
        UI.ShowPanel(EvolveUI.name);

        Assert.Equal(new[] { "*----", "**---", "item_51", "cw_jinhuabaidi", "cw_jinhualandi", "宠物1", "宠物1", "0/10" },
            new[] { Stars(evolve.nowQuality), Stars(evolve.nextQuality), evolve.petAvatar.spriteName, evolve.petNameSpriteNow.spriteName,
                evolve.petNameSpriteNext.spriteName, evolve.nameLabel1.text, evolve.nameLabel2.text, evolve.evolveProcess.text });
        Assert.StartsWith("金币加成10%\n", evolve.crurSkillInfo.text);
        Assert.EndsWith("\n冷却时间30秒", evolve.crurSkillInfo.text);
        Assert.EndsWith("\n冷却时间28秒", evolve.nextSkillInfo.text);
        Assert.Equal(new[] { true, false }, new[] { evolve.nextLevelObject.activeSelf, evolve.maxLevelSprite.activeSelf });
        Assert.Same(evolve.nowPetPosition, evolve.nowModel.transform.parent);
        Assert.Same(evolve.nextPetPosition, evolve.nextModel.transform.parent);

        // The label is cleared so a redraw becomes visible.
        evolve.evolveProcess.text = "";
        Add(2, 5);                                   // not a fragment: no redraw
        Assert.Equal("", evolve.evolveProcess.text);
        Add(51, 4);
        Assert.Equal("4/10", evolve.evolveProcess.text);
        // 4 of 10 fragments gives a fill of 0.4.
        Assert.Equal(0.4f, evolve.petNum.fillAmount, 5);

        evolve.OnEvolve();                           // level 1, needs 2
        Assert.Same(tip.gameObject, UI.GetTopPanel());
        // The tip opens above the evolve panel at depth 1500.
        Assert.Equal(1500, UI.GetTopPanelZ());
        tip.OnNonQualified();
        Assert.Equal("宠物需要达到2级，是否花费10元一键升级到2级", tip.info.text);
        tip.OnClose();

        ItemManager.instance.UpgradeItemTo(31, 2);
        evolve.OnEvolve();                           // 4 of 10 fragments
        Assert.True(tip.gameObject.activeSelf);
        tip.OnInsufficientPet();
        Assert.Equal("进化石需要达到10个，是否花费100钻石一键进化", tip.info.text);
        tip.OnClose();
        Assert.Equal(1, Pet.m_EvoLevel);

        Add(51, 6);
        evolve.OnEvolve();
        // Adding 6 more makes 10. Evolving consumes all of them and moves to evo level 2, whose
        // target reads 0/20.
        Assert.Equal(new[] { 2, 0 }, new[] { Pet.m_EvoLevel, Item(51).Count });
        Assert.False(tip.gameObject.activeSelf);
        Assert.Equal(new[] { "**---", "0/20" }, new[] { Stars(evolve.nowQuality), evolve.evolveProcess.text });

        evolve.OnSuperEvolve();                      // unpaid
        Assert.Equal(2, Pet.m_EvoLevel);
        PaymentSdk.SetPaidForTest(true);
        evolve.OnSuperEvolve();
        // Paid super evolution goes straight to level 5, which is then the maximum, so the
        // next-level view hides and the max sprite shows.
        Assert.Equal(new[] { 5, 5 }, new[] { Pet.m_EvoLevel, PlayerUtils.GetInt("PetAttribute.m_EvoLevel31") });
        Assert.Equal(new[] { false, true }, new[] { evolve.nextLevelObject.activeSelf, evolve.maxLevelSprite.activeSelf });
        Assert.Equal("cw_jinhuachengdi", evolve.petNameSpriteNow.spriteName);

        UI.ShowPanel(CheckPetUI.Name);
        UI.ShowPanel(EvolveUI.name);
        // The check panel was shown before evolve. Closing evolve leaves it with the pet's name
        // and exactly one model child.
        evolve.OnClose();
        Assert.False(evolve.gameObject.activeSelf);
        Assert.Equal("宠物1", check.nameLabel.text);
        Assert.Equal(1, check.petPosition.childCount);
        NoException();
    }

    [Fact]
    public void EvolveTipSpendsCurrencyOrBuysItAndGoesToBillingForMoneyPrices()
    {
        PetPanels();
        List<int> payments = PayResults();

        EvolveTipUI.Show(EvoleType.Evolue_Normal, 0, 0, 200);
        Assert.Equal("宠物尚未进化，不能继续喂养，是否进化？", tip.info.text);
        tip.OKButtonClick();
        // Confirming the normal-evolution tip hides the tip and opens the evolve panel at depth
        // 500.
        Assert.Equal(new[] { false, true }, new[] { tip.gameObject.activeSelf, evolve.gameObject.activeSelf });
        Assert.Equal(500, UI.GetTopPanelZ());

        EvolveTipUI.Show(EvoleType.Evolue_Suipian, 10, 0);   // 100 diamonds, 10 held
        tip.OKButtonClick();
        Assert.False(tip.gameObject.activeSelf);
        // 10 diamonds held against a price of 100: unpaid, it records result 13 and the evo level
        // stays 1.
        Assert.Equal(new[] { 13 }, payments);
        Assert.Equal(1, Pet.m_EvoLevel);

        Add(1, 90);
        EvolveTipUI.Show(EvoleType.Evolue_Suipian, 10, 0);
        tip.OKButtonClick();
        // With 100 held, the price is spent directly with no new payment recorded.
        Assert.Equal(new[] { 2, 0, 1 }, new[] { Pet.m_EvoLevel, Item(1).Count, payments.Count });
        Assert.Equal("**---", Stars(evolve.nowQuality));

        PaymentSdk.SetPaidForTest(true);
        EvolveTipUI.Show(EvoleType.Evolue_Suipian, 20, 0);   // buys the diamonds, then spends them
        tip.OKButtonClick();
        // Paid, with none held: the diamonds are bought (second result 11) and then spent, leaving
        // 0.
        Assert.Equal(new[] { 13, 11 }, payments);
        Assert.Equal(new[] { 3, 0 }, new[] { Pet.m_EvoLevel, Item(1).Count });

        PaymentSdk.SetPaidForTest(false);
        EvolveTipUI.Show(EvoleType.Evolue_Level, 4, 0);      // 10 yuan
        tip.OKButtonClick();
        Assert.Equal(new[] { 4063, 1 }, new[] { payments[2], Pet.Level });
        PaymentSdk.SetPaidForTest(true);
        EvolveTipUI.Show(EvoleType.Evolue_Level, 4, 0);
        tip.OKButtonClick();
        // The paid money price raises the level to 4 but leaves the evo level at 3.
        Assert.Equal(new[] { 4061, 4, 3 }, new[] { payments[3], Pet.Level, Pet.m_EvoLevel });
        Assert.False(tip.gameObject.activeSelf);
        NoException();
    }

    [Fact]
    public void ConfirmingTheShownPetPutsThePetOfThePetPanelOnBoard()
    {
        // Remote mode with no downloads, so the check panel falls back to a spine model.
        PetPanels(false);
        ConfirmChangeShowPetUI confirm = Panel<ConfirmChangeShowPetUI>(ConfirmChangeShowPetUI.Name);
        // The check panel is pointed at pet index 1; confirming must put that pet on board.
        check.petId = 1;
        UI.ShowPanel(CheckPetUI.Name);
        UI.ShowPanel(ConfirmChangeShowPetUI.Name);

        confirm.OnConfirm();
        Assert.False(confirm.gameObject.activeSelf);
        // Pet 32 is now on board with selected id 1, and the saved on-board flags of 31 and 32
        // have swapped.
        Assert.Equal(new[] { 32, 1, 0, 1 }, new[] { pets.m_OnBoatPetId, pets.GetSelectedPetId(), PlayerUtils.GetInt("PetAttribute.m_IsOnBoat31"), PlayerUtils.GetInt("PetAttribute.m_IsOnBoat32") });
        Assert.Equal(new[] { "宠物2", "PetSpine" }, new[] { check.nameLabel.text, check.petPosition.GetChild(0).name });

        UI.ShowPanel(ConfirmChangeShowPetUI.Name);
        confirm.OnClose();
        Assert.False(confirm.gameObject.activeSelf);
        NoException();
    }

    [Fact]
    public void FoodPanelShowsTheFoodsAndOpensTheBuyPanelForTheClickedFood()
    {
        Begin();
        Add(42, 3);
        PetFoodUI food = Panel<PetFoodUI>(PetFoodUI.Name);
        for (int i = 1; i <= 4; i++)
        {
            // Four slots are built while only three foods exist, so the fourth keeps its "old"
            // label, showing that only as many slots as foods are redrawn.
            Transform slot = Widget<Transform>("food" + i, food.petTr);
            Widget<UISprite>("foodSprite", slot);
            Widget<UILabel>("foodNum", slot).text = "old";
        }
        BuyPetFoodUI buy = Panel<BuyPetFoodUI>(BuyPetFoodUI.Name);

        UI.ShowPanel(PetFoodUI.Name);
        string[] shown = Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => food.petTr.GetChild(i).GetComponentInChildren<UISprite>().spriteName + " " + food.petTr.GetChild(i).GetComponentInChildren<UILabel>().text);
        Assert.Equal(new[] { "item_41 x0", "item_42 x3", "item_43 x0", " old" }, shown);

        // Clicking an object that is not a food slot opens nothing.
        food.OnClickFood(Widget<UISprite>("back", food.transform).gameObject);
        Assert.False(buy.gameObject.activeSelf);
        food.OnClickFood(food.petTr.GetChild(1).gameObject);
        Assert.True(buy.gameObject.activeSelf);
        // The buy panel opens at depth 3000 for the clicked food, with its held count of 3.
        Assert.Equal(3000, UI.GetTopPanelZ());
        Assert.Equal(new[] { "item_42", "x3" }, new[] { buy.foodSprite.spriteName, buy.foodNum.text });

        food.OnClose();
        Assert.False(food.gameObject.activeSelf);
        NoException();
    }
}

public class PetModelTests : PetTest
{
    static string Server(string file)
    {
        // Uses the directory from UNITY_WWW_ROOT, or a www folder beside the test binaries, and
        // creates the subfolder so files can be written.
        string root = Path.Combine(Environment.GetEnvironmentVariable("UNITY_WWW_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "www"), "236");
        Directory.CreateDirectory(root);
        return Path.Combine(root, file);
    }

    [Fact]
    public void OwnedPetsAreDownloadedFromTheAssetServerAndAFailedDownloadLeavesTheModelUnloaded()
    {
        File.WriteAllText(Server("pet2_1.unity3d"), "bundle");
        File.WriteAllText(Server("pet3_1.unity3d"), "bundle");
        // Two bundle files exist and one is removed so its download fails.
        File.Delete(Server("pet4_1.unity3d"));
        Begin();
        // Pets 32 and 34 become owned, while 33 is left unowned.
        Add(32, 1);
        Add(34, 1);
        List<int> downloaded = new List<int>();
        GameEventDispatcher.addListener("PetUIDowloadEvent", (s, e) => downloaded.Add(((PetUIDowloadEvent)e).petId));

        PetModelManager models = Models(false);
        // Ten frames give the download coroutines time to finish.
        Frames(10);

        Assert.Equal(new[] { "Pet_UI_1", "Pet_Game_4" }, new[] { models.m_PetPrefabs[0].name, models.gamePetPrefabs[3].name });
        // 33 is not owned, 34 is missing on the server
        Assert.Equal(new[] { true, true, false, false, false }, new[] { models.IsLoadPetModel(31), models.IsLoadPetModel(32), models.IsLoadPetModel(33), models.IsLoadPetModel(34), models.IsAllPetLoaded() });
        Assert.Contains("[Error] LoadFromCache ----->http://res.example/236/pet4_1.unity3d Error.", log.ToString());
        Assert.Equal(new[] { 32 }, downloaded);
        // Only the successful download is saved as loaded. The failed and unowned pets leave two
        // null models.
        Assert.Equal(new[] { 1, 0, 2 }, new[] { PlayerUtils.GetInt("IsPetModelLoaded32"), PlayerUtils.GetInt("IsPetModelLoaded34"), models.GetNullModelCount() });

        // Starting the coroutine by name loads 33 even though it is not owned; afterwards
        // curLoadId holds 33 and the download event fires.
        models.StartCoroutine("LoadPetAsset", 33);
        Frames(3);
        Assert.True(models.IsLoadPetModel(33));
        Assert.Equal(33, models.curLoadId);
        Assert.Equal(new[] { 32, 33 }, downloaded);
        NoException();
    }

    [Fact]
    public void LocalModelsArePlacedAsUIAndGameModelsAndUnloadedPetsFallBackToSpinesAndShadows()
    {
        Begin(32);
        PetModelManager models = Models(true);
        // In local mode every pet counts as loaded straight after the first frame.
        Assert.True(models.IsAllPetLoaded());
        Assert.Equal("Pet_Game_2", models.m_PetModels[1].name);

        models.m_PetPrefabs[1] = UIPrefab();
        GameObject model = Widget<Transform>("Pet_Game_2", models.transform).gameObject;
        Widget<MeshRenderer>("cushion", model.transform).enabled = false;
        model.transform.localPosition = new Vector3(3, 4, 5);
        model.transform.localScale = new Vector3(2, 2, 2);
        // The model is placed as a child with an offset, a scale and a disabled cushion renderer,
        // so the UI copy can be checked for being reset.
        models.m_PetModels[1] = model;

        GameObject ui = models.GetCurUIPetModel();
        Transform child = ui.transform.GetChild(0);
        // Layer 5 is Unity's built-in UI layer, and both the container and the model are on it.
        Assert.Equal(new[] { 5, 5 }, new[] { ui.layer, child.gameObject.layer });
        Assert.Equal(new[] { Vector3.zero, Vector3.one }, new[] { child.localPosition, child.localScale });
        Assert.True(child.FindChild("cushion").GetComponent<MeshRenderer>().enabled);

        models.gamePetPrefabs[1] = Make("Pet_Game", typeof(PetModelCtrl));
        Assert.Equal(Vector3.zero, models.GetPetModel(32, ModelType.RoadModel).transform.GetChild(0).localPosition);
        // The log must not contain "AutoFit has no receiver".
        Assert.DoesNotContain("AutoFit has no receiver", log.ToString());

        // With both slots for pet 33 empty, the UI model falls back to a spine and every game and
        // egg model falls back to an egg.
        models.m_PetModels[2] = models.m_PetGameModels[2] = null;
        Assert.Equal(new[] { "PetSpine", "PetEgg", "PetEgg", "PetEgg", "PetEgg", "PetEgg" },
            Array.ConvertAll(new[] { models.GetUIPetModel(33), models.GetPetModelInLevel(33), models.GetPetModel(33, ModelType.RoadModel),
                models.GetPetEggModel(33), models.GetSuperPetEggModel(33), models.GetPetEggShadowModel(33) }, m => m.name));
        Assert.False(models.IsAllPetLoaded());
        NoException();
    }
}

public class PetInterfaceTests : PetTest
{
    [Fact]
    public void PetInterfaceOpensTheStoreCallsBackOnPaidRequestsAndShowsNotices()
    {
        Begin();
        PetInf inf = pets.mPetInf;
        Assert.IsType<PetInfImpl>(inf);

        // Both buy panels are opened at depth 100 so the store is expected to open above them.
        UI.ShowPanel(BuyCoinUI.Name, 100);
        UI.ShowPanel(BuyDiamondUI.Name, 100);
        inf.AddCoin();
        Assert.Equal("StorePanel", UI.GetTopPanel().name);
        Assert.Equal(600, UI.GetTopPanelZ());
        inf.AddDiamond();
        // The store opens at 600 for coins and at 1100 for diamonds.
        Assert.Equal(1100, UI.GetTopPanelZ());

        int calls = 0;
        // Simulates a money payment for the given request id; the callback passed to PayMoney does
        // nothing.
        Action<int> pay = request => PaymentManager.instance.PayMoney(request, 0, 6, "pet", paid => { });
        inf.StartPay(default(PetPayReason), 31, 1, () => calls++);
        // An unpaid pet request does not call back and removes the listener, so the paid retry on
        // the next lines also produces no call.
        pay(180);                                    // unpaid: no call, listener gone
        PaymentSdk.SetPaidForTest(true);
        pay(180);
        inf.StartPay(default(PetPayReason), 31, 1, () => calls++);
        pay(100);                                    // not a pet request
        Assert.Equal(0, calls);
        inf.StartPay(default(PetPayReason), 31, 1, () => calls++);
        pay(180);
        // Only a paid request for this id calls back, and it does so once.
        Assert.Equal(1, calls);
        Assert.Equal(new[] { false, false }, new[] { UI.GetPanel(BuyCoinUI.Name).activeSelf, UI.GetPanel(BuyDiamondUI.Name).activeSelf });

        Assert.Equal(28f, inf.GetSkillCDTime(31, 2));
        Assert.Equal(Item((int)ItemID.Magnet).name, inf.GetSkillName(1));

        inf.ShowNoticeUI("hello", 0, 700);
        Assert.Equal(new[] { "hello", NoticeUI.Name }, new[] { NoticeUI.content, UI.GetTopPanel().name });
        // A nonzero item id switches to the logo notice, which keeps the content, the id and the
        // requested depth.
        inf.ShowNoticeUI("pet", 31, 800);
        Assert.Equal(new object[] { "pet", 31, 800 }, new object[] { NoticeLogoUI.content, NoticeLogoUI.itemId, UI.GetTopPanelZ() });
        NoException();
    }

    [Fact]
    public void DefaultPetInterfaceLogsItsDefaultAnswers()
    {
        PetInf inf = new DefaultPetInfImpl();
        inf.AddCoin();
        inf.AddDiamond();
        inf.StartPay(default(PetPayReason), 31, 1, null);
        Assert.Equal("", inf.GetSkillName(31));
        Assert.Equal(0f, inf.GetSkillCDTime(31, 1));
        // The five interface calls above each log one default warning, so splitting on the warning
        // text gives six pieces.
        Assert.Equal(5, log.ToString().Split("[Warning] 默认实现").Length - 1);
    }

    [Fact]
    public void FoodEditorCommandWritesTheFoodConfig()
    {
        Begin();
        // The editor command runs inside a temporary data folder, and the folder is returned so
        // its output file can be read.
        string dir = InTempData(Make("Debug", typeof(PetConfigDebug)).GetComponent<PetConfigDebug>().CreateDefaultPetFood);

        // The config is read back from Resources with LitJson and must list the three food item
        // ids in order.
        PetFood[] foods = LitJson.JsonMapper.ToObject<PetFood[]>(File.ReadAllText(Path.Combine(dir, "Resources", "tmp_pet_config.json")));
        Assert.Equal(new[] { 41, 42, 43 }, Array.ConvertAll(foods, f => f.m_ItemId));
    }
}
