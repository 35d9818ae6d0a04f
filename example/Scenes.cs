/*
 * Builds each scene's objects in code. All gives one builder per build index, and Engine.Load runs
 * the builder before it enables the active root objects, so every script field set here is in
 * place before those objects wake. Each builder makes objects with Obj and Add, fills the scripts'
 * public fields with them and sets starting values. Level serves both level indexes, so both
 * levels start from the same objects, which are reached later by name through Game.Find.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The five scenes in build order, as their scene files would hold them; each object is named after
/// the field that references it, and hidden dialogs start inactive.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A new array on each read; the Game constructor copies it once into Engine.Scenes, where
    /// indexes 3 and 4 run the same builder.
    /// </summary>
    public static Action[] All => new Action[] { MainMenu, ModeSelect, LevelSelect, Level, Level };

    /// <summary>
    /// The parent is set before active, and with no parent the object is a root; Engine.Load
    /// enables only active roots and their active children, so an object made inactive, or one
    /// under an inactive parent, is not woken at load.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Puts an Animator on the component's object with the given stateLength, 0.5 unless a caller
    /// passes one.
    /// </summary>
    static Animator Animate(Component c, float stateLength = 0.5f)
    {
        var anim = c.gameObject.AddComponent<Animator>();
        anim.stateLength = stateLength;
        return anim;
    }

    /// <summary>
    /// Each scene builds its own SoundManager, with two child AudioSources and clips named after
    /// their fields; Roar1 holds two clips.
    /// </summary>
    static SoundManager Sound()
    {
        var sound = Add<SoundManager>("SoundManager");
        sound.backGroundMusicSource = Add<AudioSource>("backGroundMusicSource", sound.gameObject);
        sound.generalMusicSource = Add<AudioSource>("generalMusicSource", sound.gameObject);
        sound.hitSound = new AudioClip("hitSound");
        sound.treeHitSound = new AudioClip("treeHitSound");
        sound.destroyBuildingSound = new AudioClip("destroyBuildingSound");
        sound.clickSound = new AudioClip("clickSound");
        sound.Roar1 = new[] { new AudioClip("roar1"), new AudioClip("roar2") };
        return sound;
    }

    static void MainMenu()
    {
        var sound = Sound();
        var ads = Add<AdsManager>("AdsManager");
        ads.RewardedVideoActive = ads.isAdcolonyAdded = ads.is3BeesGame = true;
        ads.BannerAndroidId = "banner-unit";
        ads.InterstitialAndroidId = "interstitial-unit";
        ads.adcolonyAppid_Android = "adcolony-app";
        ads.adcolonyInterstitialid_Android = "adcolony-zone";
        ads.UnityAd_AndroidId = "unity-game";
        ads.rateUsLink = "https://store.example/app/rate-us";
        ads.moreAppsLink = "https://store.example/developer/more-apps";
        // The GDPR dialog is a root left active, unlike the hidden dialogs, and its Ok button
        // starts not interactable, which Show prints.
        ads.GDPRDialoge = Obj("GDPRDialoge");
        Obj("Title", ads.GDPRDialoge);
        Obj("Message", ads.GDPRDialoge);
        Add<Toggle>("Toggle", ads.GDPRDialoge);
        Add<Button>("Ok", ads.GDPRDialoge).interactable = false;
        Add<ApplovinCustomEvents>("ApplovinCustomEvents");
        Add<AdsButtoncalling>("AdsButtoncalling");
        Add<EventManager>("EventManager");

        var menu = Add<MainMenuScipt>("MainMenuScipt");
        Animate(menu);
        menu.sound = sound;
        // splash, SettingDialoge and ExitDialoge are inactive roots, so Engine.Load does not wake
        // them.
        menu.splash = Obj("splash", null, false);
        menu.SettingDialoge = Obj("SettingDialoge", null, false);
        Animate(menu.SettingDialoge.transform);
        menu.TAuto = Obj("TAuto");
        menu.TManual = Obj("TManual");
        menu.soundOn = Obj("soundOn");
        menu.soundOff = Obj("soundOff");
        menu.musicOn = Obj("musicOn");
        menu.musicOff = Obj("musicOff");
        menu.ExitDialoge = Obj("ExitDialoge", null, false);
        // PlayButton carries no script, so Show lists only its name and state.
        Obj("PlayButton");
    }

    static void ModeSelect()
    {
        var mode = Add<ModeSelection>("ModeSelection");
        Animate(mode);
        mode.sound = Sound();
        mode.loading = Obj("loading", null, false);
        // The bar is a child of the inactive loading object and starts empty, at fill 0.
        mode.loadingbar = Add<Image>("loadingbar", mode.loading);
        mode.loadingbar.fillAmount = 0;
        // Every scene builds its own EventManager, as it does its SoundManager.
        Add<EventManager>("EventManager");
    }

    static void LevelSelect()
    {
        var select = Add<LevelSelectionScript>("LevelSelectionScript");
        select.sound = Sound();
        select.levelsLock = Obj("levelsLock");
        // Lock1 to Lock10, all inactive under levelsLock.
        for (int i = 1; i <= 10; i++) Obj("Lock" + i, select.levelsLock, false);
        select.lockDialog = Obj("lockDialog", null, false);
        select.loading = Obj("loading", null, false);
        select.loadingbar = Add<Image>("loadingbar", select.loading);
        select.loadingbar.fillAmount = 0;
        select.levelsPanel1 = Obj("levelsPanel1");
        select.levelsPanel2 = Obj("levelsPanel2");
        Obj("BackButton");
        Add<EventManager>("EventManager");
    }

    /// <summary>The city level (3) and the jungle level (4).</summary>
    static void Level()
    {
        Sound();
        var ui = Add<UIManager>("UIManager");
        // Objects made with O are children of UIManager, so they wake only with it and Show lists
        // them under it.
        GameObject O(string name, bool active = true) => Obj(name, ui.gameObject, active);
        ui.EngineOnButton = O("EngineOnButton", false);
        ui.SteerButtons = O("SteerButtons");
        ui.SteeringWheel = O("SteeringWheel");
        ui.BrakeButton = O("BrakeButton");
        ui.HandBrakeButton = O("HandBrakeButton");
        ui.gearBox = O("gearBox");
        ui.VehicleControls = O("VehicleControls");
        ui.VehicleToolControls = O("VehicleToolControls", false);
        for (int i = 0; i < 3; i++) Obj("Tool" + i, ui.VehicleToolControls, false);
        ui.parkingBar = O("parkingBar", false);
        Add<Image>("parkingFill", ui.parkingBar).fillAmount = 0;
        ui.HowToPlayDialoge = O("HowToPlayDialoge", false);
        ui.ObjectiveDialoge = O("ObjectiveDialoge");
        Animate(ui.ObjectiveDialoge.transform);
        ui.objectiveDialogeText = Add<Text>("objectiveDialogeText", ui.ObjectiveDialoge);
        ui.PauseDialoge = O("PauseDialoge", false);
        ui.GameCompleteDialoge = O("GameCompleteDialoge", false);
        ui.NextLevelButton = Obj("NextLevelButton", ui.GameCompleteDialoge);
        ui.GameFailDialoge = O("GameFailDialoge", false);
        ui.TimeUpDialoge = O("TimeUpDialoge", false);
        ui.RateUsDialoge = O("RateUsDialoge", false);
        ui.helpScreen = O("helpScreen", false);
        ui.soundOn = O("soundOn");
        ui.soundOff = O("soundOff");
        ui.musicOn = O("musicOn");
        ui.musicOff = O("musicOff");
        ui.SettingDialoge = O("SettingDialoge", false);
        ui.ScoreText = Add<Text>("ScoreText", ui.gameObject);
        ui.RewardText = O("RewardText");
        ui.RewardText.AddComponent<Text>();
        ui.RewardText.AddComponent<Animation>();
        ui.targetText = Add<Text>("targetText", ui.gameObject);
        ui.Targets = O("Targets");
        // Enum.GetNames lists names in value order, so child i of Targets is the Text for
        // AnimalType value i, as that enum requires; CityTargets below does the same for
        // ObjectTypes.
        foreach (var animal in Enum.GetNames(typeof(AnimalType))) Add<Text>(animal, ui.Targets);
        ui.CityTargets = O("CityTargets");
        foreach (var type in Enum.GetNames(typeof(ObjectTypes))) Add<Text>(type, ui.CityTargets);
        ui.DinoHealth = O("DinoHealth");
        ui.DinoHealth.AddComponent<Image>();

        // Enabled after the UIManager, so that its level-10 check reads the level just played.
        Add<Game_EndStatus_Manager>("Game_EndStatus_Manager");
        Add<Generic_UI_Controllers>("Generic_UI_Controllers");
        Add<GameController>("GameController");
        Add<EventManager>("EventManager");

        var level = Add<LevelManager>("LevelManager");
        level.HumanCount = 1;
        for (int i = 1; i <= 10; i++) Obj("Level" + i, level.gameObject, false);
        level.Player = Obj("Player");
        // shared's Awake stores this Player's component in shared.instance when the scene wakes.
        level.Player.tag = "Creature";
        level.Player.layer = 21;
        level.Player.AddComponent<Collider>();
        level.Player.AddComponent<shared>();
        level.playerPositions = Obj("playerPositions");
        // SpawnPoint0, 1 and 2 are placed at x = 0, 10 and 20.
        for (int i = 0; i < 3; i++) Obj("SpawnPoint" + i, level.playerPositions).transform.position = new Vector3(10 * i, 0, 0);

        var guard = Obj("Guard");
        guard.tag = "Human";
        // The guard starts at z = 20 with 30 health and an agent that stops 3 units short.
        guard.transform.position = new Vector3(0, 0, 20);
        var ai = guard.AddComponent<EnemyAi>();
        var health = guard.AddComponent<EnemyHealth>();
        health.enemyHealth = 30;
        health.healthSlider = Add<Slider>("healthSlider", guard);
        guard.AddComponent<NavMeshAgent>().stoppingDistance = 3;
        guard.AddComponent<Animator>();
        ai.audioSource = guard.AddComponent<AudioSource>();
        ai.firesound = new AudioClip("firesound");
        // A single clip object serves as both the AI's and the health script's death sound.
        ai.deathsound = health.deathSound = new AudioClip("deathsound");
        guard.AddComponent<Collider>();
        ai.firePoint = Obj("firePoint", guard).transform;
        // The fire point sits half a unit along the guard's local z, with its MuzzleFlash hidden.
        ai.firePoint.localPosition = new Vector3(0, 0, 0.5f);
        ai.MuzzleFlash = Obj("MuzzleFlash", ai.firePoint.gameObject, false);

        // The car starts 30 units along -x at navMove speed 3.5, and the Street lies 30 units
        // further along -z.
        var car = Obj("Car");
        car.transform.position = new Vector3(-30, 0, 0);
        var traffic = car.AddComponent<TrafficControls>();
        car.AddComponent<SWS.navMove>().speed = 3.5f;
        car.AddComponent<Collider>();
        traffic.horn = Add<AudioSource>("horn", car);
        traffic.CrashSound = Add<AudioSource>("CrashSound", car);
        traffic.wheels = Obj("wheels", car);
        // wheel0 to wheel3 go under wheels, which TrafficControls holds with a wheelRotationSpeed
        // of 10.
        for (int i = 0; i < 4; i++) Obj("wheel" + i, traffic.wheels);
        traffic.wheelRotationSpeed = 10;
        var street = Obj("Street");
        street.tag = "Street";
        street.transform.position = new Vector3(-30, 0, -30);
        street.AddComponent<Collider>();

        var map = Add<MapController>("MapController");
        map.mainCanvas = Obj("mainCanvas");
        map.minimapCanvas = Obj("minimapCanvas");
        map.MainCamera = Obj("MainCamera");
        // MainCamera and mapCamera each have their own Camera; the map camera, with its PinchZoom,
        // and the cross button start inactive.
        map.MainCamera.AddComponent<Camera>();
        map.crossBtn = Obj("crossBtn", null, false);
        map.mapCamera = Obj("mapCamera", null, false);
        map.mapCamera.AddComponent<Camera>();
        map.mapCamera.AddComponent<PinchZoom>();
        Add<MiniMapManager>("MiniMapManager");
        Add<MapManager>("MapManager");
        Add<NodeInfo>("NodeInfo");
        var vehicle = Obj("Vehicle");
        // Objects nest as Vehicle, VMapPoint, marker, with the marker inactive.
        Obj("marker", Obj("VMapPoint", vehicle), false);
    }
}
