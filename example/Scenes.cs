/*
 * Builds each scene in code and wires its objects into the game scripts. Build picks by name: Game
 * gets the kitchen from Game, Title gets menu buttons, and any other name gets the credits screen.
 * Each non-Game scene also gets an EveryScene with lockOnEnter false. Game creates the player,
 * camera, panels, stations, messages, clock and judges, hands most of them to the GlobalScript,
 * and returns the camera for Host's view ray. Every GameObject here is created through Make, Add
 * or Button.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static Transform Build(string sceneName)
    {
        if (sceneName == "Game")
        {
            return Game();
        }
        Add<EveryScene>("EveryScene").lockOnEnter = false;
        if (sceneName == "Title")
        {
            var menu = Add<TitleMenu>("TitleMenu");
            Button("Begin", null, menu.BeginClick);
            Button("Quit", null, menu.QuitClick);
        }
        else
        {
            var credits = Add<CreditsScreen>("CreditsScreen");
            Add<Text>("Credits").text = "A cooking contest with a spy twist. Thank you for playing!";
            Button("Restart", null, credits.onRestart);
            Button("Quit", null, credits.onQuit);
        }
        // With no camera returned, Host's view is null and its snapshot shows view: nothing.
        return null;
    }

    static Transform Game()
    {
        Add<EveryScene>("EveryScene").lockOnEnter = true;
        // The fade panel is one object holding the CanvasGroup, an Image and the fade script;
        // while its alpha is 0 or below, Host's snapshot leaves it out.
        var fadeGroup = Add<CanvasGroup>("FadePanel");
        fadeGroup.gameObject.AddComponent<Image>().sprite = new Sprite { name = "Black" };
        var fade = fadeGroup.gameObject.AddComponent<FadeTransition>();
        fade.cGroup = fadeGroup;

        var global = Add<GlobalScript>("GlobalScript");
        var player = Add<CharacterController>("Player").gameObject;
        player.AddComponent<Rigidbody>().useGravity = false;
        var movement = player.AddComponent<CharacterMovement>();
        var interact = player.AddComponent<PlayerInteract>();
        // The camera is a child of the player one unit up, so it moves with the player; movement
        // and interaction share it.
        var camera = Make("Camera", player.transform).transform;
        camera.localPosition = new Vector3(0, 1, 0);
        movement.fpCamera = camera;
        interact.origin = camera;
        // Default is index 0 of LayerMask.names, so the mask is 1 << 0 = 1, selecting only layer
        // 0.
        interact.mask = 1 << LayerMask.NameToLayer("Default");

        var stationPanel = Add<StationInterfaceHandler>("StationPanel");
        var panel = stationPanel.transform;
        stationPanel.StationName = Add<Text>("StationName", panel);
        stationPanel.HeldFood = Add<Text>("HeldFood", panel);
        stationPanel.StationedFood = Add<Text>("StationedFood", panel);
        // Take and Leave share onClose and differ only in the flag: true for Take, false for
        // Leave.
        stationPanel.TakeButton = Button("Take", panel, () => stationPanel.onClose(true));
        stationPanel.LeaveButton = Button("Leave", panel, () => stationPanel.onClose(false));
        stationPanel.StationButton = Button("Station", panel, stationPanel.onStation);
        stationPanel.buttonImage = Add<Image>("Prompt", panel);
        stationPanel.buttonImage.gameObject.SetActive(false);
        // Prompt sprites are built in the order Up, Left, Down, Right, so index 0 is Up.
        stationPanel.images = new[] { "Up", "Left", "Down", "Right" }.Select(n => new Sprite { name = n }).ToArray();
        // The panel is built inactive, which also hides every child through activeInHierarchy.
        stationPanel.gameObject.SetActive(false);

        var stagingPanel = Add<StagingInterfaceHandler>("StagingPanel");
        panel = stagingPanel.transform;
        stagingPanel.StationName = Add<Text>("StationName", panel);
        stagingPanel.HeldFood = Add<Text>("HeldFood", panel);
        stagingPanel.StationedFood = Add<Text>("StationedFood", panel);
        stagingPanel.TakeButton = Button("Take", panel, () => stagingPanel.onClose(true));
        stagingPanel.LeaveButton = Button("Leave", panel, () => stagingPanel.onClose(false));
        stagingPanel.StationButton = Button("Station", panel, stagingPanel.onStation);
        var information = Add<Text>("Information", panel);
        information.text = "Station a dish here to stage it.";
        stagingPanel.InformationText = information.gameObject;
        stagingPanel.StylePanel = Make("StylePanel", panel);
        var styles = new[] { "Blanched", "Braised", "Caramelized", "Chilled", "Poached", "SousVide" };
        for (int i = 0; i < styles.Length; i++)
        {
            // style copies i on each pass; a lambda capturing i itself would see the loop's final
            // value, 6, on every button.
            int style = i;
            Button(styles[i], stagingPanel.StylePanel.transform, () => stagingPanel.onSelectStyle(style));
        }
        Button("Finalize", stagingPanel.StylePanel.transform, stagingPanel.onFinalizeStyle);
        stagingPanel.TasksPanel = Make("TasksPanel", panel);
        stagingPanel.TasksLayout = Make("TasksLayout", stagingPanel.TasksPanel.transform).transform;
        var task = Add<StagedTask>("Task");
        // GameObject's constructor registers every new object in Engine.roots. Removing this one
        // leaves the task with neither a parent nor a root entry, so activeInHierarchy is false
        // and it stays out of Host's snapshot, serving only as the template stored in TasksPrefab.
        Engine.roots.Remove(task.gameObject);
        task.TaskText = task.gameObject.AddComponent<Text>();
        task.TaskToggle = task.gameObject.AddComponent<Toggle>();
        stagingPanel.TasksPrefab = task.gameObject;
        stagingPanel.gameObject.SetActive(false);

        // names and ids are parallel arrays; index 0 must stay the Staging Table, since the loop
        // gives it StagingInteraction and the staging panel.
        var names = new[] { "Staging Table", "Prep Table", "Stove", "Oven", "Fridge", "Shelves", "Sink", "Special Ingredient" };
        var ids = new[] { StationID.Staging, StationID.PrepTable, StationID.Stove, StationID.Oven, StationID.Fridge, StationID.Shelves, StationID.Sink, StationID.SpecialIngredient };
        global.Stations = new StationInteraction[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            var station = i == 0 ? Add<StagingInteraction>(names[i]) : Add<StationInteraction>(names[i]);
            station.stationName = names[i];
            station.stationID = ids[i];
            station.stationedInterface = i == 0 ? stagingPanel.gameObject : stationPanel.gameObject;
            station.gameObject.tag = "Station";
            // A collider with the default radius of 0.5 lets Host's view ray report a station by
            // name when it points at one.
            station.gameObject.AddComponent<Collider>();
            // Stations sit on a circle of radius 2 at height 1, 45 degrees apart: i = 0 lands at
            // (0, 1, 2) and i = 2 at about (2, 1, 0).
            station.transform.position = new Vector3(2 * MathF.Sin(i * 45 * Mathf.Deg2Rad), 1, 2 * MathF.Cos(i * 45 * Mathf.Deg2Rad));
            global.Stations[i] = station;
        }

        var messages = Add<MessageManager>("Messages");
        messages.MessagePanel = Make("MessagePanel", messages.transform);
        messages.MessageText = Add<Text>("MessageText", messages.MessagePanel.transform);
        messages.IntroMessages = new[]
        {
            "Welcome to the kitchen, Sparrow Endive! You have one hour to cook for our judges.",
            "<color=#113311><i>Sparrow, one of the judges is the counter agent. Cook well, and we will find out who.</i></color>",
            "Choose a style at the Staging Table, cook at the stations, and check off each task. Begin!"
        };
        messages.OutroMessages = new[]
        {
            "Time's up! Step away from your stations.",
            "Our judges will now taste Sparrow Endive's dishes."
        };

        var clock = Add<TextMesh>("Clock");
        clock.text = "01:00";
        var countdown = clock.gameObject.AddComponent<TimerCountdown>();
        countdown.target = clock;
        countdown.startTime = 10000;
        countdown.timeDilation = 0.2f;
        countdown.Music = new AudioClip { name = "Music" };
        countdown.MinuteWarning = new AudioClip { name = "MinuteWarning" };
        countdown.notifyAtZero = new[] { player, messages.gameObject, stationPanel.gameObject, stagingPanel.gameObject };

        var reticle = Add<HideReticle>("Reticle");
        var crosshair = Add<Image>("Crosshair", reticle.transform);
        crosshair.sprite = new Sprite { name = "Crosshair" };
        reticle.target = crosshair.gameObject;

        global.heldTargetTransform = Make("Hand", camera).transform;
        global.playerTransform = player.transform;
        global.JudgingTarget = Make("JudgingSpot").transform;
        global.JudgingTarget.position = new Vector3(0, 0, -10);
        global.JudgeColliders = new Collider[4];
        for (int i = 0; i < 4; i++)
        {
            var judge = Add<JudgeSelect>("Judge" + (i + 1));
            judge.id = i;
            // Judges stand in a row at z = -7: ids 0 to 3 get x = -3, -1, 1 and 3.
            judge.transform.position = new Vector3(2 * i - 3, 1, -7);
            global.JudgeColliders[i] = judge.gameObject.AddComponent<Collider>();
            // Their colliders start disabled, so Physics.Raycast skips the judges until a collider
            // is enabled.
            global.JudgeColliders[i].enabled = false;
        }
        global.fadePanel = fade;
        global.musicSource = Add<AudioSource>("Music");
        global.sFXSource = Add<AudioSource>("Effects");
        global.Countdown = countdown;
        global.messages = messages;
        // Host keeps this as view and casts its snapshot ray from it along forward.
        return camera;
    }

    static GameObject Make(string name, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        if (parent != null)
        {
            // Setting parent moves the object from Engine.roots into the parent's children;
            // parentless objects stay roots.
            gameObject.transform.parent = parent;
        }
        return gameObject;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    static GameObject Button(string name, Transform parent, UnityAction call)
    {
        var button = Add<Button>(name, parent);
        // Returns the GameObject so callers can store it in a field or nest objects under it.
        button.onClick.AddListener(call);
        return button.gameObject;
    }
}
