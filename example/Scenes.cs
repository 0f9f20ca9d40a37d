// The scenes that the scripts name, built in code as their scene files would hold them. Art and sound
// are blank placeholders: named Sprites and AudioClips.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code by setting the scripts' public fields by hand. Every builder runs
/// inside Engine.Load, after the previous scene's root objects that were not kept are destroyed and
/// Physics2D is reset.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first SceneManager.LoadScene. LoadScene only sets a pending scene for a
    /// registered name; for any other name it prints an error, Engine.scene stays null, and the
    /// program returns 1.
    /// </summary>
    public static void Register()
    {
        SceneManager.Add("Menu", Menu);
        SceneManager.Add("Comic", Comic);
        SceneManager.Add("Tutorial", Tutorial);
    }

    static void Menu()
    {
        // Menu's view spans x -12 to 22 and y -6 to 12. A sprite whose position leaves this box
        // during a frame is sent OnBecameInvisible.
        View(-12, -6, 22, 12);
        Room(-10, 20);
        Player(0, 0).AddComponent<MenuPrincipal>();
        // The door is a trigger, so the player can pass through it. Box added this collider first,
        // so GetComponent finds it.
        Box("Puerta", 8, 0.5f, 1, 2, "puerta").GetComponent<BoxCollider2D>().isTrigger = true;
        Music();
        new GameObject("PauseMenu").AddComponent<PauseMenu>().pauseMenuUI = Screen("PauseScreen");
    }

    static void Comic()
    {
        View(-12, -6, 112, 12);
        var story = Make("Comic", 0, 0);
        story.AddComponent<SpriteRenderer>().sprite = new Sprite("Comic");
        var comic = story.AddComponent<ComicStory>();
        comic.speed = 0.5f;
        for (int i = 1; i <= 6; i++)
            typeof(ComicStory).GetField("pos" + i).SetValue(comic, Make("Panel" + i, 20 * (i - 1), 0).transform);
        Music();
    }

    /// <summary>
    /// From left to right: the player's start and the moving platform; a step to jump, the patroller;
    /// a wall that the mage hides behind; the chaser up high; the doors and the exit to Menu.
    /// </summary>
    static void Tutorial()
    {
        View(-12, -6, 62, 20);
        Room(-10, 60);
        var player = Player(0, 0);
        var lives = player.AddComponent<VidasScript>();
        // The player has one AudioSource, the one Player added, so lives share it with movement,
        // attack and shooting.
        lives.audioSource = player.GetComponent<AudioSource>();
        lives.sonidoDolor = new AudioClip("dolor");
        new GameObject("DEBUG_Restart").AddComponent<DEBUG_Restart>().player = player;

        var floor = Box("MovingFloor", 2.5f, 1, 3, 0.5f, "platforma_moving");
        floor.AddComponent<SpriteRenderer>().sprite = new Sprite("MovingFloor");
        var moving = floor.AddComponent<MovingFloor>();
        moving.speed = 2;
        // FloorEnd is a bare marker at (10, 1) with no components; only its position matters.
        moving.toObject = Make("FloorEnd", 10, 1);

        var hud = new GameObject("HUD").AddComponent<HUD>();
        (hud.blue, hud.green, hud.red) = (new Sprite("blue"), new Sprite("green"), new Sprite("red"));
        (hud.oneLife, hud.twoLife, hud.threeLife) = (new Sprite("oneLife"), new Sprite("twoLife"), new Sprite("threeLife"));
        // These images start with the same Sprite objects held in hud.blue and hud.threeLife, so
        // their names print as "blue" and "threeLife".
        hud.selected1 = Screen("Character", hud.blue);
        hud.lifes1 = Screen("Lives", hud.threeLife);

        var menu = new GameObject("MenuPausa").AddComponent<MenuPausa>();
        menu.pauseMenu = Screen("PauseMenu");
        menu.button = Screen("Button");
        // With Button a child of PauseMenu, deactivating PauseMenu also makes Button inactive
        // through activeInHierarchy. The parent setter keeps the world position, so Button stays
        // at the origin.
        menu.button.transform.parent = menu.pauseMenu.transform;

        Box("Step", 19, 0, 1, 1, "plataforma");
        var patroller = Enemy("Patroller", 26, 0);
        var patrol = patroller.AddComponent<Enemy2Controller>();
        patrol.speed = 2;
        // Parenting GroundDetection to the patroller makes (0.7, -0.3) a local offset: it starts
        // at world (26.7, -0.3) and moves with the patroller.
        patrol.groundDetection = Make("GroundDetection", 0.7f, -0.3f, patroller.transform).transform;
        // This is a second BoxCollider2D on the patroller. GetComponent<BoxCollider2D> still
        // returns the solid 1×1 one that Box added first; this 8×3 trigger is reachable only
        // through the component list.
        var spotting = patroller.AddComponent<BoxCollider2D>();
        spotting.isTrigger = true;
        spotting.size = new Vector2(8, 3);

        Box("MageWall", 33, 0.5f, 1, 2, "plataforma");
        var mage = Enemy("Mage", 36, 0);
        mage.AddComponent<Animator>();
        var weapon = mage.AddComponent<MageWeapon>();
        weapon.mage = mage;
        weapon.audioSource = mage.AddComponent<AudioSource>();
        weapon.sonidoBola = new AudioClip("bola");
        // A prefab root is never active in the hierarchy, so the bullet template gets no messages
        // and is not printed. Copies made by Instantiate are not marked as prefabs.
        weapon.MageBulletGO = Engine.Prefab(Box("MageBullet", 0, 0, 0.4f, 0.4f, "Bullet"));
        weapon.MageBulletGO.GetComponent<BoxCollider2D>().isTrigger = true;
        weapon.MageBulletGO.AddComponent<SpriteRenderer>().sprite = new Sprite("MageBullet");
        weapon.MageBulletGO.AddComponent<MageBullet>();

        Enemy("Chaser", 44, 1).AddComponent<enemigo_rojo>().speed = 1;

        // Doors is 10 tall, centred at y 4.5, so it spans y -0.5 to 9.5. It sits between the
        // chaser at x 44 and the exit at x 50.
        var doors = Box("Doors", 45, 4.5f, 1, 10, "plataforma");
        doors.AddComponent<SpriteRenderer>().sprite = new Sprite("Doors");
        new GameObject("EnemyManager").AddComponent<EnemyManager>().doors = doors;
        var exit = Box("Exit", 50, 0.5f, 1, 2, "Untagged");
        exit.GetComponent<BoxCollider2D>().isTrigger = true;
        exit.AddComponent<Exit>().exit = "Menu";
        Music();
    }

    /// <summary>The player that Menu and Tutorial share, with its blue, green and red form prefabs.</summary>
    public static GameObject Player(float x, float y)
    {
        // Tagged "Player" so that scripts can find it with FindGameObjectWithTag("Player").
        var player = Make("Player", x, y, null, "Player");
        var body = player.AddComponent<Rigidbody2D>();
        body.gravityScale = 3;
        body.drag = 3;
        player.AddComponent<BoxCollider2D>();
        var audio = player.AddComponent<AudioSource>();
        var movement = player.AddComponent<PlayerBeta>();
        movement.audioSource = audio;
        movement.Sonidosalto = new AudioClip("salto");
        movement.sonidoAterriza = new AudioClip("aterriza");
        var jump = player.AddComponent<BetterJump>();
        jump.fallMultiplier = 2.5f;
        jump.lowJumpMultiplier = 2;
        var switcher = player.AddComponent<Switcher>();
        switcher.bluePrefab = Form("Blue");

        switcher.greenPrefab = Form("Green");
        // Sword is a child of the green form, so Instantiate copies it with the form. The copy's
        // attackCollider is then pointed at the copied sword, while audio still points at the
        // player's own AudioSource, which lies outside the copied tree.
        var sword = Make("Sword", 1, 0, switcher.greenPrefab.transform).AddComponent<BoxCollider2D>();
        sword.isTrigger = true;
        sword.gameObject.AddComponent<SwordScript>();
        var attack = switcher.greenPrefab.AddComponent<PlayerAttack>();
        (attack.attackCollider, attack.audioSource, attack.sonidoEspada) = (sword, audio, new AudioClip("espada"));

        switcher.redPrefab = Form("Red");
        var shooter = switcher.redPrefab.AddComponent<ShooterScript>();
        shooter.zonaDisparo = Make("ZonaDisparo", 0.8f, 0, switcher.redPrefab.transform);
        (shooter.audioSource, shooter.sonidoFlecha) = (audio, new AudioClip("flecha"));
        // Like the forms, the arrow is a template at the origin: a 0.6×0.2 trigger with no
        // gravity.
        shooter.bulletPrefab = Engine.Prefab(Box("Arrow", 0, 0, 0.6f, 0.2f, "Untagged"));
        shooter.bulletPrefab.GetComponent<BoxCollider2D>().isTrigger = true;
        shooter.bulletPrefab.AddComponent<Rigidbody2D>().gravityScale = 0;
        shooter.bulletPrefab.AddComponent<SpriteRenderer>().sprite = new Sprite("Arrow");
        shooter.bulletPrefab.AddComponent<Bullet>().speed = 15;
        shooter.bulletPrefab.AddComponent<ShotScript>();
        return player;
    }

    static GameObject Form(string name)
    {
        var form = Engine.Prefab(new GameObject(name));
        form.AddComponent<Animator>();
        form.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return form;
    }

    static GameObject Enemy(string name, float x, float y)
    {
        var enemy = Box(name, x, y, 1, 1, "Enemy");
        enemy.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        enemy.AddComponent<HealthScript>();
        return enemy;
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. With no
    /// parent they are world coordinates.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static GameObject Box(string name, float x, float y, float width, float height, string tag)
    {
        var go = Make(name, x, y, null, tag);
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    /// <summary>A floor from left to right, with its top at y -0.5, and a wall at each end.</summary>
    static void Room(float left, float right)
    {
        // For Tutorial's Room(-10, 60), the ground is centred at x 25 and 72 wide, spanning x -11
        // to 61, so it runs under both walls. Being 1 tall at y -1, its top is at -0.5. Each wall
        // is 20 tall, centred at y 9, so it spans y -1 to 19.
        Box("Ground", (left + right) / 2, -1, right - left + 2, 1, "plataforma");
        Box("WallLeft", left - 0.5f, 9, 1, 20, "plataforma");
        Box("WallRight", right + 0.5f, 9, 1, 20, "plataforma");
    }

    /// <summary>
    /// Screen gives an object an Image but no SpriteRenderer, so Program prints it as "name:
    /// sprite". The sprite is a new one of the same name unless one is passed in.
    /// </summary>
    static GameObject Screen(string name, Sprite sprite = null)
    {
        var go = new GameObject(name);
        go.AddComponent<Image>().sprite = sprite ?? new Sprite(name);
        return go;
    }

    static void Music() => Screen("Musica").AddComponent<Musica>();

    /// <summary>
    /// Engine.Load does not reset the view; only Engine.Reset does. A scene that never called View
    /// would keep the previous scene's rectangle.
    /// </summary>
    static void View(float left, float bottom, float right, float top) =>
        (Engine.viewMin, Engine.viewMax) = (new Vector2(left, bottom), new Vector2(right, top));
}
