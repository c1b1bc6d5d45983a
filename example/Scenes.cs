/*
 * Builds the three scenes as plain objects when the scene loader calls the builder that Host
 * registered for them. BuildMain lays out both teams mirrored across x = 0: three towers, three
 * squads of three warriors and a healer wired to a pointer for each squad. It then adds the
 * count-down, timer, end text, result panel and a WarriorTest that gets each team's first squad.
 * Private fields are filled by name through Set, and the scripts' Start runs only on the next
 * Engine.Step, so every field set here is in place by then.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes Title, Description and Main, built in code as their scene files would set them. Art
/// and sounds are blank placeholders that carry only a name.
/// </summary>
public static class Scenes
{
    public static void BuildTitle()
    {
        GameObject title = new GameObject("Title");
        // Audio also adds the AudioSource that PlayDecide looks up on the same object.
        title.AddComponent<TitleScene>().audioTestManager = Audio(title);
    }

    public static void BuildDescription()
    {
        GameObject description = new GameObject("Description");
        DescriptionScene scene = description.AddComponent<DescriptionScene>();
        // Two pages, shown from the first because PageNumber starts at 0.
        scene.images = new[] { Page("Page1"), Page("Page2") };
        scene.PageNumber = 0;
        scene.audioTestManager = Audio(description);
    }

    public static void BuildMain()
    {
        // At height 50 over the origin, the camera looks straight down on the field's centre.
        GameObject camera = Make("Main Camera", new Vector3(0, 50, 0));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The 80 by 1 by 60 box centred at y = -2.5 spans y from -3 to -2, x from -40 to 40 and z
        // from -30 to 30, below the units standing at y = 0.
        Make("Ground", new Vector3(0, -2.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(80, 1, 60);

        GameObject master = Make("GameMaster", Vector3.zero);
        master.tag = "Master";
        GameMaster gameMaster = master.AddComponent<GameMaster>();

        // One status object is shared by every warrior of both teams; Warrior picks
        // WarriorMaterials[TeamID - 1], so Warrior1 dresses team 1 and Warrior2 team 2.
        WarriorStatusData status = new WarriorStatusData { AttackInterval = 1, HP = 100 };
        status.WarriorStatusList.Add(new WarriorStatus { WarriorMaterials = new[] { Asset<Material>("Warrior1"), Asset<Material>("Warrior2") }, Name = "剣士", Atk = 40 });
        Material[] flowerMaterials = { Asset<Material>("Flower1"), Asset<Material>("Flower2") };
        // Keeps each team's up squad for WarriorTest at the end.
        WarriorManager[] firstSquads = new WarriorManager[2];

        for (int team = 1; team <= 2; team++)
        {
            // Team 1 holds the left half of the field, team 2 the right.
            float side = team == 1 ? -1 : 1;
            for (int i = 0; i < 3; i++)
            {
                // For team 1 the towers stand at (-12, 0, -12), (-12, 0, 0) and (-12, 0, 12); team
                // 2 mirrors them at x = 12.
                Tower(team, new Vector3(12 * side, 0, 12 * (i - 1)), flowerMaterials);
            }
            // Squads stand at x = 17 times side and z = 8, 0 and -8; with Squad's offsets of -1, 0
            // and 1, team 1's up squad has warriors at z = 7, 8 and 9.
            WarriorManager up = Squad("Team" + team + " up", team, new Vector3(17 * side, 0, 8), status);
            WarriorManager left = Squad("Team" + team + " left", team, new Vector3(17 * side, 0, 0), status);
            WarriorManager right = Squad("Team" + team + " right", team, new Vector3(17 * side, 0, -8), status);
            firstSquads[team - 1] = up;

            // The healer stands at x = 22 times side, behind its team's squads.
            GameObject healer = Make("Wiseman" + team, new Vector3(22 * side, 0, 0));
            healer.tag = "Player" + team;
            healer.AddComponent<Rigidbody>();
            // With the Rigidbody on the same object, this radius-1 collider moves with the healer.
            healer.AddComponent<CapsuleCollider>().radius = 1;
            Make("Body", healer.transform.position, healer).AddComponent<SkinnedMeshRenderer>();
            GameObject healZone = Make("HealZone", healer.transform.position, healer);
            SphereCollider zone = healZone.AddComponent<SphereCollider>();
            zone.radius = 3;
            zone.isTrigger = true;
            // Inactive, the heal zone is left out of FindObjectsOfType, so its trigger meets
            // nothing until it is activated.
            healZone.SetActive(false);
            // The slider is not a child of the healer and starts full at 1.
            GameObject slider = Make("StaminaSlider" + team, Vector3.zero);
            slider.AddComponent<Slider>().value = 1;

            Wiseman wiseman = healer.AddComponent<Wiseman>();
            wiseman.TeamID = team;
            wiseman.WisemanAnimator = healer.AddComponent<Animator>();
            wiseman.zukin = Asset<Material>("Zukin" + team);
            wiseman.HealZone = healZone;
            wiseman.StaminaSlider = slider;
            wiseman.GameMaster = master;
            // Each pointer is made at its squad's position and sends that squad, through
            // SendPosition, to where it is let go.
            wiseman.PointerUpGroup = Pointer(up);
            wiseman.PointerLeftGroup = Pointer(left);
            wiseman.PointerRightGroup = Pointer(right);
        }

        GameObject countDown = Make("CountDown", Vector3.zero);
        countDown.AddComponent<Text>();
        countDown.AddComponent<CountDown>().GameTime = 3;

        GameObject timerText = Make("Timer", Vector3.zero);
        timerText.AddComponent<Text>();
        timerText.AddComponent<AudioSource>();
        Timer timer = timerText.AddComponent<Timer>();
        timer.GameTime = 90;
        // The clips go into the private bgm field in this order: start, normal, fast, end.
        Set(timer, "bgm", new[] { Asset<AudioClip>("BgmStart"), Asset<AudioClip>("Bgm"), Asset<AudioClip>("BgmFast"), Asset<AudioClip>("BgmEnd") });

        GameObject endText = Make("EndText", Vector3.zero);
        endText.AddComponent<Text>().text = "終了";
        Set(gameMaster, "endText", endText.AddComponent<EndText>());

        GameObject panel = Make("Result", Vector3.zero);
        Result result = panel.AddComponent<Result>();
        panel.AddComponent<BackTitle>();
        // Each field name matches the Text object it gets, so one name serves both Make and Set.
        foreach (string text in new[] { "WarriorNumText1", "WarriorNumText2", "TowerNumText1", "TowerNumText2" })
        {
            Set(result, text, Make(text, Vector3.zero, panel).AddComponent<Text>());
        }
        Set(result, "player1Image", Make("Player1Image", Vector3.zero, panel).AddComponent<Image>());
        Set(result, "player2Image", Make("Player2Image", Vector3.zero, panel).AddComponent<Image>());
        foreach (string sprite in new[] { "player1Win", "player1Lose", "player2Win", "player2Lose" })
        {
            Set(result, sprite, Asset<Sprite>(sprite));
        }
        Set(gameMaster, "result", result);

        WarriorTest warriorTest = Make("WarriorTest", Vector3.zero).AddComponent<WarriorTest>();
        Set(warriorTest, "warriorManager1", firstSquads[0]);
        Set(warriorTest, "warriorManager2", firstSquads[1]);
    }

    /// <summary>
    /// A tower has a trigger sphere of radius 2 but no Rigidbody, so physics pairs it only with
    /// colliders on a body, such as warriors; two towers share a null body and are never paired.
    /// </summary>
    static void Tower(int team, Vector3 position, Material[] flowerMaterials)
    {
        GameObject body = Make("Tower", position);
        body.tag = "Tower";
        SphereCollider reach = body.AddComponent<SphereCollider>();
        reach.radius = 2;
        reach.isTrigger = true;
        // Ten children, each with a MeshRenderer, at the tower's own position.
        for (int i = 0; i < 10; i++)
        {
            Make("Flower", position, body).AddComponent<MeshRenderer>();
        }
        Tower tower = body.AddComponent<Tower>();
        tower.TeamId = team;
        tower.FlowerMaterials = flowerMaterials;
        tower.AudioSource = body.AddComponent<AudioSource>();
        tower.ChangeFlower = Asset<AudioClip>("ChangeFlower");
    }

    /// <summary>
    /// Builds three warriors as children spaced one unit apart along z, each with its own Rigidbody
    /// and a trigger sphere of radius 1.5, and adds the WarriorManager only after they exist.
    /// </summary>
    static WarriorManager Squad(string name, int team, Vector3 position, WarriorStatusData status)
    {
        GameObject squad = Make(name, position);
        for (int i = 0; i < 3; i++)
        {
            GameObject body = Make("Warrior", position + new Vector3(0, 0, i - 1), squad);
            body.tag = "Warrior";
            body.AddComponent<Rigidbody>();
            SphereCollider reach = body.AddComponent<SphereCollider>();
            reach.radius = 1.5f;
            reach.isTrigger = true;
            body.AddComponent<MeshRenderer>();
            Warrior warrior = body.AddComponent<Warrior>();
            warrior.TeamID = team;
            warrior.StatusData = status;
        }
        return squad.AddComponent<WarriorManager>();
    }

    // A pointer starts on its squad and sends it where it is let go.
    static GameObject Pointer(WarriorManager squad)
    {
        // The pointer gets a Rigidbody but no collider, so it moves by velocity without touching
        // anything.
        GameObject pointer = Make(squad.gameObject.name + " pointer", squad.transform.position);
        pointer.AddComponent<Rigidbody>();
        Set(pointer.AddComponent<SendPosition>(), "warriorManager", squad);
        return pointer;
    }

    static GameObject Page(string sprite)
    {
        GameObject page = Make(sprite, Vector3.zero);
        page.AddComponent<Image>().sprite = Asset<Sprite>(sprite);
        return page;
    }

    static AudioTestManager Audio(GameObject owner)
    {
        owner.AddComponent<AudioSource>();
        AudioTestManager manager = owner.AddComponent<AudioTestManager>();
        Set(manager, "decideSE", Asset<AudioClip>("Decide"));
        return manager;
    }

    /// <summary>
    /// The position is set before the parent, and the parent setter keeps world positions, so the
    /// position given is always in world space.
    /// </summary>
    static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.position = position;
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// Makes an asset object that carries only the given name.
    /// </summary>
    static T Asset<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    // A field the scene file sets though the script keeps it private ([SerializeField]).
    static void Set(object target, string field, object value)
    {
        // GetField gives null for a name that does not match a field of the object's own type, and
        // SetValue then throws, so each name must match the field exactly.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
