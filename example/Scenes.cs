/*
 * Builds the loader and game scenes in code, creating objects and components and assigning their
 * fields directly. BuildGameScene first makes the objects PoolManager spawns from. It then adds
 * cameras, audio, the HUD, market tabs with their card prefabs, terrain settings, the robot and
 * the finish widgets. Objects meant to be prefabs are queued in a static list by Prefab and handed
 * to Host.MakePrefab at the very end, after their children and fields are set. The public chance
 * fields are copied into TerrainBuilder only while BuildGameScene runs, so a host must set them
 * before scene 1 loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the two scenes in code, wiring the fields as the editor would; all art is placeholder.
/// The public fields are the editor values a host may change before the game starts.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Copied into the TerrainBuilder fields at each build of the game scene; changing them
    /// afterwards leaves the current terrain's values untouched.
    /// </summary>
    public static float obstacleChance = 0.2f, detailChance = 0.15f, portalChance = 0.3f;
    /// <summary>
    /// One layer number serves three uses: the robot's layer, the laser's layer mask (1 &lt;&lt; 8
    /// = 256) and the main camera's LayerUtility cullLayer. They stay in step only while all three
    /// read this constant.
    /// </summary>
    public const int RobotLayer = 8;

    /// <summary>
    /// Creates a named object, optionally under a parent with worldPositionStays false so its local
    /// position stays at zero. Its active flag is set before the caller adds any component.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the new component instead of the object, so callers reach the object through its
    /// gameObject or transform.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel l = Add<UILabel>(name, parent);
        l.text = text;
        return l;
    }

    /// <summary>
    /// The tween is added disabled, so it stays still until other code enables it.
    /// </summary>
    static T Tween<T>(GameObject go) where T : UITweener
    {
        T t = go.AddComponent<T>();
        t.enabled = false;
        return t;
    }

    /// <summary>
    /// Each clip is an empty AnimationClip registered under its own name, so playing by that name
    /// finds it. The spikes' "open" and "close" must equal the names given to TrapBehaviour below.
    /// </summary>
    static Animation Anim(GameObject go, params string[] clips)
    {
        Animation a = go.AddComponent<Animation>();
        foreach (string c in clips) a.AddClip(new AnimationClip { name = c }, c);
        return a;
    }

    /// <summary>
    /// Objects queued by Prefab. The list is static, so it is emptied at the end of BuildGameScene
    /// before a later build adds to it.
    /// </summary>
    static List<GameObject> assets = new List<GameObject>();

    /// <summary>Marks an object to become a prefab asset once the scene is built.</summary>
    static GameObject Prefab(GameObject go)
    {
        assets.Add(go);
        return go;
    }

    /// <summary>
    /// Extra component types go to the GameObject constructor and a MeshRenderer is then added, so
    /// GetComponent&lt;Renderer&gt;() in CubeObjectInfo.ShowCube finds one on every mesh built
    /// here.
    /// </summary>
    static GameObject Mesh(string name, params Type[] more)
    {
        GameObject go = new GameObject(name, more);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>
    /// Adds a trigger box whose center and size are in the object's local space.
    /// </summary>
    static BoxCollider Trigger(GameObject go, Vector3 center, Vector3 size)
    {
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.isTrigger = true;
        c.center = center;
        c.size = size;
        return c;
    }

    /// <summary>
    /// The loader scene holds only these two components and wires no fields.
    /// </summary>
    public static void BuildLoaderScene()
    {
        Add<SceneLoader>("SceneLoader");
        Add<OneSignalController>("OneSignalController");
    }

    public static void BuildGameScene()
    {
        // PoolManager.Spawn finds a prefab by comparing its name with the pool name. Every object
        // name queued here is therefore also a pool name, such as "spikes", "laser" or "robot" in
        // the obstacle list below.
        List<GameObject> prefabs = new List<GameObject>();
        // Queues an object both as a pool prefab and, through Prefab, as an asset. Objects passed
        // only to Prefab, such as shop meshes and UI cards, cannot be spawned by name.
        Func<GameObject, GameObject> pool = go => { prefabs.Add(Prefab(go)); return go; };
        foreach (string n in new[] { "heart", "heart_armor", "heart_protection" }) pool(new GameObject(n, typeof(UISprite)));
        foreach (string n in new[] { "nube_1", "estrella_1" }) pool(new GameObject(n, typeof(SpriteRenderer)));
        foreach (string n in new[] { "chispas", "ExplosionEffect", "ProtectedExplosionEffect", "PickUp_Effect", "blood" }) pool(new GameObject(n, typeof(ParticleSystem)));
        foreach (string n in new[] { "floorwall", "pickup_shield", "pickup_jetpack", "shield" }) pool(Mesh(n));
        foreach (string n in new[] { "cube_normal", "cube_portal", "cube_stairs", "cube_trapdoor" }) pool(Mesh(n, typeof(CubeObjectInfo)));
        // At this point the last pooled prefab is cube_trapdoor, so the door with its "Abrir" and
        // "Cerrar" clips becomes its child and comes along with every spawned trapdoor cube.
        Anim(Mesh("door", typeof(Animation)).gameObject, "Abrir", "Cerrar").transform.SetParent(prefabs[prefabs.Count - 1].transform, false);

        // The bar item is pooled with its amount label and icon already wired as children.
        GameObject bar = pool(new GameObject("powerup_ingame_item"));
        PowerUpInGameItem barItem = bar.AddComponent<PowerUpInGameItem>();
        barItem.amountLabel = Label("Amount", bar.transform);
        barItem.powerupIcon = Add<UISprite>("Icon", bar.transform);

        GameObject projectile = pool(Mesh("Projectile", typeof(RobotProjectile)));
        Trigger(projectile, Vector3.zero, Vector3.one * 0.3f);

        GameObject spikes = pool(Mesh("spikes"));
        Anim(spikes, "open", "close");
        // Centered 0.2 up and 0.4 tall, the trigger spans from the object's origin to 0.4 above
        // it, and 0.8 across in x and z.
        Trigger(spikes, Vector3.up * 0.2f, new Vector3(0.8f, 0.4f, 0.8f));
        TrapBehaviour trap = spikes.AddComponent<TrapBehaviour>();
        trap.openAnimName = "open";
        trap.closeAnimName = "close";

        GameObject laserGo = pool(new GameObject("laser", typeof(LineRenderer)));
        LaserTrap_Behaviour laser = laserGo.AddComponent<LaserTrap_Behaviour>();
        laser.mLaser = laserGo.GetComponent<LineRenderer>();
        // A mask with only bit RobotLayer set: 1 << 8 = 256.
        laser.mLayer = 1 << RobotLayer;
        laser.laserPartOne = Mesh("LaserOne", typeof(ParticleSystem)).transform;
        laser.laserPartTwo = Mesh("LaserTwo", typeof(ParticleSystem)).transform;
        // Both laser ends are parented under the laser and given a PoolParticleHelper pointing at
        // their own ParticleSystem. The two lines after this loop look those helpers up again.
        foreach (Transform part in new[] { laser.laserPartOne, laser.laserPartTwo })
        {
            part.SetParent(laserGo.transform, false);
            part.gameObject.AddComponent<PoolParticleHelper>().effect = part.GetComponent<ParticleSystem>();
        }
        laser.laserPartOneEffect = laser.laserPartOne.GetComponent<PoolParticleHelper>();
        laser.laserPartTwoEffect = laser.laserPartTwo.GetComponent<PoolParticleHelper>();

        // The turret's Body mesh is its child, and the Gun sits 0.5 ahead of the body along local
        // z; 1, 3 and 3 are its wired attack distances and rate.
        RobotEnemieBehaviour turret = pool(new GameObject("robot")).AddComponent<RobotEnemieBehaviour>();
        turret.minAttackDistance = 1;
        turret.sureAttackDistance = 3;
        turret.attackRate = 3;
        turret.robotRenderer = Mesh("Body").transform;
        turret.robotRenderer.SetParent(turret.transform, false);
        turret.gun = Go("Gun", turret.robotRenderer).transform;
        turret.gun.localPosition = new Vector3(0, 0, 0.5f);

        // The pool spawns the root, but PickUp_PowerUp and its trigger are on the child "Pickup",
        // not on the spawned root.
        GameObject pickupRoot = pool(new GameObject("powerup_pickup"));
        GameObject pickup = Go("Pickup", pickupRoot.transform);
        pickup.AddComponent<PickUp_PowerUp>();
        Trigger(pickup, Vector3.up * 0.3f, Vector3.one * 0.6f);

        List<RobotPieceConfig> pieces = new List<RobotPieceConfig>();
        // Each row holds prefab name, display name, armor, price and an "init" flag; the loop
        // parses the number strings.
        string[][] pieceData = {
            new[] { "body", "Body", "0", "0", "init" }, new[] { "helmet", "Helmet", "1", "100", "" },
            new[] { "chest", "Chest plate", "2", "200", "" }, new[] { "boots", "Boots", "1", "150", "" } };
        for (int i = 0; i < pieceData.Length; i++)
        {
            string[] d = pieceData[i];
            pool(Mesh(d[0], typeof(RobotPieceBehaviour)));
            // Row index i gives ID "p" + i and template i, so the helmet row becomes ID "p1",
            // armor 1, price 100. Only the body row has initRobotPart true. The shop mesh is
            // queued as an asset but not pooled.
            pieces.Add(new RobotPieceConfig { ID = "p" + i, prefabName = d[0], displayName = d[1], armor = int.Parse(d[2]),
                price = int.Parse(d[3]), template = i, initRobotPart = d[4] == "init", shopPrefab = Prefab(Mesh(d[0] + "_shop")) });
        }

        // This is the same list the pool lambda filled; Spawn searches it by name.
        PoolManager pools = Add<PoolManager>("Pools");
        pools.prefabs = prefabs;

        // Tagged MainCamera so Camera.main finds it; RobotController.ClimbStairs raises it by
        // floorTamY on each floor.
        Camera main = Add<Camera>("Main Camera");
        main.tag = "MainCamera";
        main.transform.position = new Vector3(2, 3, -8);
        main.gameObject.AddComponent<LayerUtility>().cullLayer = RobotLayer;
        Camera camera2D = Add<Camera>("UICamera");
        Camera photo = Add<Camera>("PhotoCamera");
        // The photo camera draws into a 64 by 64 texture with a 24-bit depth buffer.
        photo.targetTexture = new RenderTexture(64, 64, 24);
        photo.gameObject.AddComponent<PhotoCamera>().mCam = photo;

        AudioManager audio = Add<AudioManager>("AudioManager");
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
        audio.groups = new List<CustomAudioClipGroup>();
        // The first entry of each array is the group name and the rest are item names.
        // AudioManager.PlayClip matches the group ignoring case but the item exactly, e.g.
        // ("traps", "laser on").
        foreach (string[] g in new[] {
            new[] { "Effects", "widget", "robotPiece", "tuerca", "usePowerup", "protectedExplosion", "explosion", "trapdoor" },
            new[] { "Traps", "laser on", "laser off", "rocket" } })
        {
            CustomAudioClipGroup group = new CustomAudioClipGroup { groupName = g[0], items = new List<CustomAudioClipItem>() };
            for (int i = 1; i < g.Length; i++)
            {
                CustomAudioClipItem item = new CustomAudioClipItem { itemName = g[i] };
                // Two one-sample clips per item, named after the item plus " 1" or " 2", give
                // GetRandomClip two to choose from.
                for (int v = 1; v <= 2; v++) item.clips.Add(new CustomAudioClip { clip = AudioClip.Create(g[i] + " " + v, 1, 1, 44100, false) });
                group.items.Add(item);
            }
            audio.groups.Add(group);
        }

        UISprite curtain = Add<UISprite>("Curtain");
        // The curtain starts fully transparent.
        curtain.alpha = 0;
        Add<TransitionController>("Transition").curtain = curtain;

        VirtualCurrency coins = Add<VirtualCurrency>("Coins");
        coins.currencyLabel = Label("CoinsLabel", coins.transform);
        Add<DiamondRobotDataManager>("DataManager");

        HUDController hud = Add<HUDController>("HUD");
        Transform h = hud.transform;
        hud.camera2D = camera2D;
        // Arrow, joystick and start collider start inactive. GameController.Start shows the arrow,
        // and StartGame hides it and shows the joystick through HUDController.
        hud.arrow = Go("Arrow", h, false);
        Add<UISprite>("Pointer", hud.arrow.transform).spriteName = "arrow";
        hud.joystick = Go("Joystick", h, false);
        // Once enabled, the joystick tween grows it from zero scale.
        Tween<TweenScale>(hud.joystick).from = Vector3.zero;
        hud.titleLabel = Label("Title", h, "TOWER");
        hud.distanceLabel = Label("Distance", h);
        hud.recordLabel = Label("Record", h);
        GameObject record = Go("NewRecordWindow", h);
        hud.newRecordLabel = Label("NewRecord", record.transform);
        hud.newRecordWindowAnimation = record.AddComponent<UIPlayAnimation>();
        // The record window plays through a UIPlayAnimation whose target holds a "NewRecord" clip.
        hud.newRecordWindowAnimation.target = Anim(record, "NewRecord");
        hud.startCollider = Go("StartCollider", h, false);
        hud.characterButton = Go("CharacterButton", h);
        hud.menuWindow = Go("MenuWindow", h, false);
        hud.helpTextLabel = Label("HelpText", hud.menuWindow.transform);
        hud.normalTabColor = Color.white;
        hud.selectedTabColor = Color.green;

        Add<UITable>("Lives").gameObject.AddComponent<LifeController>();
        Add<UITable>("PowerUpBar").gameObject.AddComponent<PowerUpsInGame>().powerUps = new List<PowerUpInGameItem>();

        // Tab i gets MarketType value i, pairing names with enum values by position. For i = 1 it
        // makes "ShopTab" with type (MarketType)1 and help key "help_shop". Each window is an
        // inactive root object, not a child of the menu window.
        MarketTabItem[] tabs = new MarketTabItem[3];
        string[] tabNames = { "Inventory", "Shop", "PowerUps" };
        for (int i = 0; i < 3; i++)
        {
            tabs[i] = Add<MarketTabItem>(tabNames[i] + "Tab", hud.menuWindow.transform);
            tabs[i].type = (MarketController.MarketType)i;
            tabs[i].tabTitle = Label("Title", tabs[i].transform, tabNames[i]);
            tabs[i].helpText = "help_" + tabNames[i].ToLower();
            tabs[i].window = Go(tabNames[i] + "Window", null, false);
        }

        // The inventory slot prefab starts with its Selected icon and Add sprite hidden.
        GameObject slot = Prefab(new GameObject("InvItem"));
        InventoryItem invItem = slot.AddComponent<InventoryItem>();
        invItem.piecePosition = Go("PiecePosition", slot.transform).transform;
        invItem.selectedIcon = Add<UISprite>("Selected", slot.transform, false);
        invItem.pieceName = Label("PieceName", slot.transform);
        invItem.addSprite = Go("Add", slot.transform, false);
        invItem.heartsTable = Add<UITable>("Hearts", slot.transform);
        InventoryController inventory = Add<InventoryController>("InventoryController");
        inventory.invItem_prefab = slot;
        inventory.invItems = new List<InventoryItem>();
        // The grid and robot reference are children of the Inventory tab's window, so they are
        // active in the hierarchy only while that window is.
        inventory.inventoryTable = Add<UIGrid>("InventoryGrid", tabs[0].window.transform);
        inventory.robotInvRef = Go("RobotInvRef", tabs[0].window.transform).transform;
        inventory.normalMaterial = new Material(Shader.Find("Standard"));
        inventory.tipMessage = Go("InventoryTip", h, false);
        inventory.marketTab = tabs[0];

        GameObject card = Prefab(new GameObject("MarketItem"));
        MarketItem marketItem = card.AddComponent<MarketItem>();
        marketItem.itemName = Label("Name", card.transform);
        marketItem.itemPrice = Label("Price", card.transform);
        marketItem.buyButton = Go("Buy", card.transform);
        marketItem.piecePosition = Go("PiecePosition", card.transform).transform;
        marketItem.heartsTable = Add<UITable>("Hearts", card.transform);
        MarketController market = Add<MarketController>("MarketController");
        market.items = new List<MarketItemInfo>();
        market.mContent = Add<MarketTableController>("ShopGrid", tabs[1].window.transform);
        market.mContent.mGrid = market.mContent.gameObject.AddComponent<UIGrid>();
        market.mContent.itemPrefab = card;
        market.unlitMaterial = new Material(Shader.Find("Unlit/Texture"));
        // The Inventory tab is the starting selection; the market's own tab is the Shop tab.
        market.selectedMarket = tabs[0];
        market.marketTab = tabs[1];

        GameObject upgrade = Prefab(new GameObject("PowerUpItem"));
        PowerUpMarketItem upgradeItem = upgrade.AddComponent<PowerUpMarketItem>();
        upgradeItem.nameLabel = Label("Name", upgrade.transform);
        upgradeItem.levelLabel = Label("Level", upgrade.transform);
        upgradeItem.costLabel = Label("Cost", upgrade.transform);
        upgradeItem.buyButton = Go("Buy", upgrade.transform);
        PowerUpsController powerUps = Add<PowerUpsController>("PowerUpsController");
        powerUps.marketTab = tabs[2];
        powerUps.mContent = Add<PowerUpsTableController>("PowerUpsGrid", tabs[2].window.transform);
        powerUps.mContent.mGrid = powerUps.mContent.gameObject.AddComponent<UIGrid>();
        powerUps.mContent.itemPrefab = upgrade;
        // Shield has three levels costing 100, 200 and 400, and the jetpack two. Each pickupName
        // matches a pooled mesh, and PowerUpMarketItem hides the buy button once currentUpgrade
        // reaches the cost list's count.
        powerUps.powerUps = new List<PowerUpConfig> {
            new PowerUpConfig { id = 0, type = PowerUpsController.PowerUpType.Protect, multiplier = 2, spriteName = "shield_icon", pickupName = "pickup_shield",
                powerupName = "shield", displayName = "Shield", upgradesCost = new List<int> { 100, 200, 400 } },
            new PowerUpConfig { id = 1, type = PowerUpsController.PowerUpType.Jetpack, multiplier = 5, finishDelayTime = 0.5f, spriteName = "jetpack_icon",
                pickupName = "pickup_jetpack", powerupName = "jetpack", displayName = "Jetpack", upgradesCost = new List<int> { 150, 300 } } };

        Add<CrossyControlInput>("SwipeInput");
        DetailsManager details = Add<DetailsManager>("Details");
        details.cloudHeight = 1;
        details.starHeight = 4;
        details.zPosition = 10;
        // MinX stays at the origin and MaxX is moved to x = 5.
        details.minX = Go("MinX", details.transform).transform;
        details.maxX = Go("MaxX", details.transform).transform;
        details.maxX.position = new Vector3(5, 0, 0);
        details.cloudSprites = new List<Sprite> { new Sprite { name = "cloud" } };
        details.starSprites = new List<Sprite> { new Sprite { name = "star" } };

        Add<ScoreManager>("ScoreManager");
        Add<GameController>("GameController");

        TerrainBuilder terrain = Add<TerrainBuilder>("Terrain");
        terrain.obstacleChance = obstacleChance;
        terrain.detailChance = detailChance;
        terrain.portalChance = portalChance;
        // The same floorTamY of 3 is the height the main camera rises per floor in
        // RobotController.ClimbStairs.
        terrain.floorTamY = 3;
        terrain.typeNames = new List<TypeName>();
        // One entry per CubeTypes value, with pool name "cube_" plus the value's name. Each value
        // needs a matching prefab from the cube loop above, or Spawn finds no prefab for it.
        foreach (TerrainBuilder.CubeTypes t in Enum.GetValues(typeof(TerrainBuilder.CubeTypes)))
            terrain.typeNames.Add(new TypeName { type = t, poolName = "cube_" + t });
        // These pool names must equal the object names of the spikes, laser and robot prefabs.
        terrain.obstacleTypeNames = new List<ObstacleTypeName> {
            new ObstacleTypeName { type = TerrainBuilder.ObstacleTypes.spikes, poolName = "spikes" },
            new ObstacleTypeName { type = TerrainBuilder.ObstacleTypes.laser, poolName = "laser" },
            new ObstacleTypeName { type = TerrainBuilder.ObstacleTypes.robot, poolName = "robot" } };
        // Power-up pickups spawn by the root name "powerup_pickup".
        terrain.detailTypeNames = new List<DetailTypeName> { new DetailTypeName { type = TerrainBuilder.DetailTypes.powerUp, poolName = "powerup_pickup" } };

        // The robot carries CrossyDirectionController for swipes, tag Player and layer RobotLayer.
        // Its box reaches from y 0 to 1 above its origin.
        GameObject robot = Mesh("Robot", typeof(CrossyDirectionController));
        robot.tag = "Player";
        robot.layer = RobotLayer;
        BoxCollider body = robot.AddComponent<BoxCollider>();
        body.center = Vector3.up * 0.5f;
        body.size = new Vector3(0.6f, 1, 0.6f);
        RobotController robotController = robot.AddComponent<RobotController>();
        // The piece configs built above become the robot's list, which GetPieceByID and
        // GetPieceByName search.
        robotController.robotPieces = pieces;
        robotController.jetpack = Go("Jetpack", robot.transform, false);
        Add<RobotPartsController>("RobotParts").robotCharacter = robot;

        FinishController finish = Add<FinishController>("FinishController");
        finish.picTex = Add<UITexture>("Photo", h);
        finish.photoWidget = finish.picTex.gameObject;
        finish.widgetPositions = new List<WidgetPosition>();
        // Five slots from 300 - 150 * i: y 300, 150, 0, -150 and -300.
        for (int i = 0; i < 5; i++) finish.widgetPositions.Add(new WidgetPosition { widgetPosition = new Vector3(0, 300 - 150 * i, 0) });
        finish.widgets = new List<WidgetBehaviour> { Widget<BestScoreWidget>("BestScoreWidget", h) };
        ((BestScoreWidget)finish.widgets[0]).scoreLabel = Label("Score", finish.widgets[0].transform);
        // The first video widget keeps BonusType's default; the second is set to FreeCoins just
        // below.
        finish.videoWidgets = new List<WidgetBehaviour> { Widget<VideoWidget>("FreePieceWidget", h), Widget<VideoWidget>("FreeCoinsWidget", h) };
        ((VideoWidget)finish.videoWidgets[1]).bonusType = VideoWidget.BonusType.FreeCoins;
        RateWidget rate = Widget<RateWidget>("RateWidget", h);
        rate.rateButton = Go("RateButton", rate.transform);
        finish.rateWidget = rate;
        finish.options = Widget<OptionsWidget>("OptionsBar", h);

        OptionsController options = Add<OptionsController>("Options");
        options.window = Go("OptionsWindow", h, false);
        Transform w = options.window.transform;
        options.enabledSoundSprite = Go("SoundOn", w);
        options.disabledSoundSprite = Go("SoundOff", w);
        options.enabledMusicSprite = Go("MusicOn", w);
        options.disabledMusicSprite = Go("MusicOff", w);
        options.languageSprite = Add<UISprite>("Language", w);
        options.languages = new List<MyLanguage> {
            new MyLanguage { language = "English", spriteName = "flag_en" }, new MyLanguage { language = "Spanish", spriteName = "flag_es" } };
        options.options = Widget<OptionsWidget>("OptionsWindowBar", w);
        // Runs last so every queued object already has its children and fields. Clearing the
        // static list stops a reload of scene 1, as in GameController.OnRestart, from passing the
        // old objects again.
        foreach (GameObject asset in assets) Host.MakePrefab(asset);
        assets.Clear();
    }

    /// <summary>
    /// Every widget starts at local y -1000 with a disabled 0.3-second TweenPosition in mTween.
    /// </summary>
    static T Widget<T>(string name, Transform parent) where T : WidgetBehaviour
    {
        T widget = Add<T>(name, parent);
        widget.transform.localPosition = new Vector3(0, -1000, 0);
        widget.mTween = Tween<TweenPosition>(widget.gameObject);
        widget.mTween.duration = 0.3f;
        return widget;
    }
}
