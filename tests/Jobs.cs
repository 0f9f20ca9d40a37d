using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, played through the example's scenes.</summary>
public class Jobs : Play
{
    [Fact]
    public void RunAndJump()
    {
        Load("Tutorial");
        // The Animator sits on the current form, the child object that Switcher.Player holds, not
        // on the Player root itself.
        var animator = Player.GetComponent<Switcher>().Player.GetComponent<Animator>();
        Frames(20, KeyCode.A);
        // Holding A for 20 frames must carry the player past x -0.5 and flip it with a negative x
        // scale.
        Assert.True(Player.transform.position.x < -0.5f && Player.transform.localScale.x < 0);
        Assert.True(animator.GetBool("corriendo"));
        Frames(20, KeyCode.RightArrow);
        Assert.True(Player.transform.localScale.x > 0);
        // One frame with no key held is enough for the corriendo flag to drop.
        Frames(1);
        Assert.False(animator.GetBool("corriendo"));

        // Holding W for 20 frames must play salto only once, so a held key does not jump again.
        var jump = Frames(20, KeyCode.W);
        Assert.Equal(1, Count(jump, "[sound] salto"));
        Assert.True(Player.transform.position.y > 1.5f);
        // Within 60 free frames the player lands, plays aterriza and rests at y 0 to one decimal.
        Assert.Contains("[sound] aterriza", Frames(60));
        Assert.Equal(0, Player.transform.position.y, 1);
        // UpArrow jumps as well as W.
        Assert.Contains("[sound] salto", Frames(1, KeyCode.UpArrow));
    }

    [Fact]
    public void RideMovingPlatform()
    {
        Load("Tutorial");
        var floor = Find("MovingFloor").transform;
        // Set 0.8 above the floor, the player drops onto it within 10 frames and becomes its
        // child.
        Player.transform.position = floor.position + new Vector3(0, 0.8f);
        Frames(10);
        Assert.Same(floor, Player.transform.parent);
        // on is the player's x offset from the floor; it must stay the same to one decimal while
        // the floor moves more than 3 units, so the player is carried along.
        float before = floor.position.x, on = Player.transform.position.x - floor.position.x;
        Frames(100);
        Assert.True(floor.position.x > before + 3);
        Assert.Equal(on, Player.transform.position.x - floor.position.x, 1);
        // Walking left for 60 frames takes the player off the floor, and it is unparented.
        Frames(60, KeyCode.A);
        Assert.Null(Player.transform.parent);
    }

    [Fact]
    public void SwitchForm()
    {
        Load("Tutorial");
        var switcher = Player.GetComponent<Switcher>();
        var player = Player.GetComponent<PlayerBeta>();
        // Two frames with K give the Green form: a Green(Clone) child of Player, no Blue(Clone)
        // left over, and PlayerBeta set to jumpVelocity 12 and speed 16.
        Frames(2, KeyCode.K);
        Assert.Equal("Green(Clone)", switcher.Player.name);
        Assert.Same(Player.transform, switcher.Player.transform.parent);
        Assert.Equal(0, Copies("Blue(Clone)"));
        Assert.Equal((12f, 16f), (player.jumpVelocity, player.speed));
        Frames(1, KeyCode.L);
        Assert.Equal(Switcher.PlayerColor.Red, switcher.PlayerType);
        // J brings back Blue, with jumpVelocity 17 and speed 20.
        Frames(1, KeyCode.J);
        Assert.Equal((Switcher.PlayerColor.Blue, 17f, 20f), (switcher.PlayerType, player.jumpVelocity, player.speed));
    }

    [Fact]
    public void HudFollowsFormAndLives()
    {
        Assert.DoesNotContain("Pero", Load("Tutorial"));
        // Shown gives the name of the sprite an Image shows, or null when it shows none.
        string Shown(string image) => Find(image).GetComponent<Image>().sprite?.name;
        Frames(2, KeyCode.L);
        Assert.Equal("red", Shown("Character"));
        // The lives are read from the static VidasScript.cantidadVidas, so setting it to 2 must
        // swap the Lives image within one frame.
        VidasScript.cantidadVidas = 2;
        Frames(1);
        Assert.Equal("twoLife", Shown("Lives"));
        // Reintentar must return the HUD to blue and threeLife, again without writing Pero.
        Engine.Click("Reintentar");
        Assert.DoesNotContain("Pero", Frames(3));
        Assert.Equal(("blue", "threeLife"), (Shown("Character"), Shown("Lives")));
    }

    [Fact]
    public void ShootArrowsOneASecond()
    {
        Load("Tutorial");
        Frames(1, KeyCode.L, KeyCode.D);
        // Holding Space for 75 frames fires only two arrows, so a held key does not fire every
        // frame.
        Assert.Equal(2, Count(Frames(75, KeyCode.Space), "[sound] flecha"));
        Assert.True(Find("Arrow(Clone)").transform.position.x > Player.transform.position.x + 1);
        // Narrowing the view to 4 units right of the player leaves the arrow outside it, and the
        // arrow must be gone within 10 frames.
        Engine.viewMax = new Vector2(Player.transform.position.x + 4, 20);
        Frames(10);
        Assert.Equal(0, Copies("Arrow(Clone)"));

        // After 20 frames walking left, a new arrow starts left of the player and moves more than
        // 1 unit further left within 5 frames.
        Frames(20, KeyCode.A);
        Frames(1, KeyCode.Space);
        var arrow = Find("Arrow(Clone)").transform;
        float x = arrow.position.x;
        Frames(5);
        Assert.True(x < Player.transform.position.x && arrow.position.x < x - 1);
    }

    [Fact]
    public void SwingSwordForAFewTenthsOfASecond()
    {
        Load("Tutorial");
        Frames(1, KeyCode.K);
        var green = Player.GetComponent<Switcher>().Player;
        // The sword is the attackCollider of the green form's PlayerAttack, and it starts
        // disabled.
        var sword = green.GetComponent<PlayerAttack>().attackCollider;
        Assert.False(sword.enabled);
        Assert.Contains("[sound] espada", Frames(1, KeyCode.Space));
        Assert.True(sword.enabled && green.GetComponent<Animator>().GetBool("atacando"));
        // The collider must still be enabled 11 frames after the swing began and disabled after
        // 21.
        Frames(10);
        Assert.True(sword.enabled);
        Frames(10);
        Assert.False(sword.enabled);
        // Holding Space for 20 frames swings twice and plays espada twice.
        Assert.Equal(2, Count(Frames(20, KeyCode.Space), "[sound] espada"));
    }

    [Fact]
    public void ArrowKillsAnEnemy()
    {
        Load("Tutorial");
        Frames(1, KeyCode.L, KeyCode.D);
        // Facing right (D) from x 20.5, one arrow must reach and destroy the Patroller within 21
        // frames and be removed itself.
        Player.transform.position = new Vector3(20.5f, 0);
        Frames(1, KeyCode.Space);
        Frames(20);
        Assert.Null(Find("Patroller"));
        Assert.Equal(0, Copies("Arrow(Clone)"));
    }

    [Fact]
    public void LoseLivesWithAGraceSecond()
    {
        Load("Tutorial");
        var enemy = Find("Patroller");
        // With its script off, the enemy stays where it is, so each Touch finds it in the same
        // place.
        enemy.GetComponent<Enemy2Controller>().enabled = false;
        // Touch puts the player 0.9 left of the enemy for one frame, then back at the origin for
        // two frames so that the contact ends.
        void Touch() { Player.transform.position = enemy.transform.position - new Vector3(0.9f, 0); Frames(1); Player.transform.position = new Vector3(); Frames(2); }
        Touch();
        Assert.Equal(2, VidasScript.cantidadVidas);
        // A second touch right after the first costs nothing; once 50 frames have passed, a third
        // touch costs one life.
        Touch();
        Assert.Equal(2, VidasScript.cantidadVidas);
        Frames(50);
        Touch();
        Assert.Equal(1, VidasScript.cantidadVidas);
        Assert.False(VidasScript.moriste);
        Frames(50);
        // A trigger tagged Bullet at the origin, where Touch left the player, takes the last life
        // in one frame, writes Te quedan 0 and sets moriste.
        var bullet = new GameObject("Shot") { tag = "Bullet" };
        bullet.AddComponent<BoxCollider2D>().isTrigger = true;
        Assert.Contains("Te quedan 0", Frames(1));
        Assert.True(VidasScript.moriste);
    }

    [Fact]
    public void PauseAndGameOver()
    {
        Load("Tutorial");
        var player = Player;
        // Escape sets timeScale to 0 and shows PauseMenu; Reanudar and one more frame undo both.
        Frames(1, KeyCode.Escape);
        Assert.Equal((0f, true), (Time.timeScale, Find("PauseMenu") != null));
        Engine.Click("Reanudar");
        Frames(1);
        Assert.Equal((1f, false), (Time.timeScale, Find("PauseMenu") != null));

        // Setting moriste shows PauseMenu without the Button object; Reintentar clears moriste and
        // builds a new Player object in place of the old one.
        VidasScript.moriste = true;
        Frames(1);
        Assert.Equal((0f, true, false), (Time.timeScale, Find("PauseMenu") != null, Find("Button") != null));
        Engine.Click("Reintentar");
        Frames(2);
        Assert.Equal((1f, false, false), (Time.timeScale, Find("PauseMenu") != null, VidasScript.moriste));
        Assert.True(Gone(player) && Player != null);
        // Salir is checked only through the Engine.quit flag.
        Engine.Click("Salir");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PauseScreenToggles()
    {
        Load("Menu");
        Frames(1, KeyCode.Escape);
        Assert.Equal((0f, true), (Time.timeScale, Find("PauseScreen") != null));
        // A frame without Escape sits between the two presses, so the key is released and pressed
        // again rather than held.
        Frames(1);
        Frames(1, KeyCode.Escape);
        Assert.Equal((1f, false), (Time.timeScale, Find("PauseScreen") != null));
        // Clicks act at once, with no frame run: Pause and Resume flip PauseMenu.GameIsPaused,
        // while Reset and QuitGame are checked only by the text they write.
        Engine.Click("Pause");
        Assert.True(PauseMenu.GameIsPaused && Find("PauseScreen") != null);
        Engine.Click("Resume");
        Assert.False(PauseMenu.GameIsPaused);
        Assert.Contains("Reset level", Output(() => Engine.Click("Reset")));
        Assert.Contains("Saliendo", Output(() => Engine.Click("QuitGame")));
    }

    [Fact]
    public void PatrollerWalksTurnsAndChases()
    {
        Load("Tutorial");
        var patroller = Find("Patroller").transform;
        float most = 0;
        // Over 200 frames the patroller's rightmost x must reach 31 to 32, and it must end more
        // than 1 unit left of that, so it turned back.
        for (int i = 0; i < 200; i++)
        {
            Frames(1);
            most = System.Math.Max(most, patroller.position.x);
        }
        Assert.InRange(most, 31, 32);
        Assert.True(patroller.position.x < most - 1);

        void ClosesInOnThePlayer()
        {
            float x = patroller.position.x;
            Frames(10);
            Assert.True(patroller.position.x < x - 0.6f);
        }
        // With the player 3 units to its left, the patroller must move more than 0.6 left within
        // 10 frames.
        Player.transform.position = patroller.position - new Vector3(3, 0);
        ClosesInOnThePlayer();

        // A passing trigger that enters and then leaves must not stop the chase, so the patroller
        // still closes in afterwards.
        var passing = new GameObject("Passing");
        passing.AddComponent<BoxCollider2D>().isTrigger = true;
        passing.transform.position = patroller.position;
        Frames(1);
        passing.transform.position = new Vector3(100, 100);
        Frames(1);
        ClosesInOnThePlayer();
    }

    [Fact]
    public void ChaserFliesAtThePlayer()
    {
        Load("Tutorial");
        var chaser = Find("Chaser").transform;
        float before = Vector3.Distance(chaser.position, Player.transform.position);
        Frames(50);
        // Over 50 frames the distance to the player must shrink by 1, to one decimal.
        Assert.Equal(before - 1, Vector3.Distance(chaser.position, Player.transform.position), 1);
    }

    [Fact]
    public void MageCastsAndFiresAtThePlayer()
    {
        // The first frame already casts: bola is played and disparando is set for that frame only.
        var first = Load("Tutorial");
        var animator = Find("Mage").GetComponent<Animator>();
        Assert.Contains("[sound] bola", first);
        Assert.True(animator.GetBool("disparando"));
        Frames(1);
        Assert.False(animator.GetBool("disparando"));
        // After 27 more frames a MageBullet(Clone) exists; it moves 0.4 left in 2 frames and is
        // gone 20 frames later.
        Frames(26);
        var bullet = Find("MageBullet(Clone)").transform;
        float x = bullet.position.x;
        Frames(2);
        Assert.Equal(x - 0.4f, bullet.position.x, 2);
        Frames(20);
        Assert.Equal(0, Copies("MageBullet(Clone)"));
        // The next 150 frames bring exactly one more cast.
        Assert.Equal(1, Count(Frames(150), "[sound] bola"));
    }

    [Fact]
    public void RedEnemyFiresUnderItsCooldown()
    {
        // The shot prefab is built by hand, with a Rigidbody2D that has no gravity and a
        // ShotScript, and RedEnemy clones it through shotPrefab.
        var prefab = Engine.Prefab(new GameObject("Shot"));
        prefab.AddComponent<Rigidbody2D>().gravityScale = 0;
        prefab.AddComponent<ShotScript>();
        var red = new GameObject("Red").AddComponent<RedEnemy>();
        red.shotPrefab = prefab.GetComponent<Rigidbody2D>();
        Frames(1);
        // Two calls in a row make a single shot, because the second falls inside the cooldown;
        // that shot is marked isEnemyShot and moves at x velocity 20.
        red.Attack(true);
        red.Attack(true);
        Frames(1);
        var shot = Find("Shot(Clone)");
        Assert.Equal(1, Copies("Shot(Clone)"));
        Assert.True(shot.GetComponent<ShotScript>().isEnemyShot);
        Assert.Equal(20, shot.GetComponent<Rigidbody2D>().velocity.x, 1);
        // After 13 more frames the cooldown has passed, and a call with false fires again, giving
        // two shots.
        Frames(13);
        red.Attack(false);
        Assert.Equal(2, Copies("Shot(Clone)"));
    }

    [Fact]
    public void DoorsOpenOnceTheLastEnemyIsGone()
    {
        Load("Tutorial");
        // The scene holds three objects tagged Enemy; Doors must stay while any of them remains.
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(3, enemies.Length);
        GameObject.Destroy(enemies[0]);
        GameObject.Destroy(enemies[1]);
        Frames(2);
        Assert.NotNull(Find("Doors"));
        GameObject.Destroy(enemies[2]);
        // Within 5 frames of the last enemy's removal, Doors is gone and Open ze doors! has been
        // written once.
        var log = Frames(5);
        Assert.Null(Find("Doors"));
        Assert.Equal(1, Count(log, "Open ze doors!"));
    }

    [Fact]
    public void ExitFadesThePlayerIntoItsScene()
    {
        Load("Tutorial");
        // A crate with a body and a collider set at the exit must not start the fade, so the exit
        // answers only to the player.
        var crate = new GameObject("Crate");
        crate.AddComponent<Rigidbody2D>();
        crate.AddComponent<BoxCollider2D>();
        crate.transform.position = Find("Exit").transform.position;
        Assert.DoesNotContain("Fade", Frames(3));
        Player.transform.position = Find("Exit").transform.position;
        // Fade to Menu is written on the frame of the touch; Tutorial is still loaded 98 frames
        // after it and Menu is loaded by 103.
        Assert.Contains("Fade to Menu", Frames(1));
        Frames(97);
        Assert.Equal("Tutorial", Engine.scene);
        Frames(5);
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void ComicGlidesThroughSixPanelsThenFades()
    {
        Load("Comic");
        var view = Find("Comic").transform;
        // Each Next glides the view 20 units, so after 30 frames panel n rests at x 20(n - 1), for
        // example x 100 for panel 6.
        for (int panel = 2; panel <= 6; panel++)
        {
            Engine.Click("Next");
            Frames(30);
            Assert.Equal(20 * (panel - 1), view.position.x, 3);
        }
        // Next on the last panel starts one fade; another click writes no second Fade.
        Assert.Contains("Fade to Scenes/Floors/Tutorial", Output(() => Engine.Click("Next")));
        Assert.DoesNotContain("Fade", Output(() => Engine.Click("Next")));
        // 105 frames later the Tutorial scene is loaded.
        Frames(105);
        Assert.Equal("Tutorial", Engine.scene);
    }

    [Fact]
    public void MenuDoorLoadsTutorial()
    {
        Load("Menu");
        // Walking right for 150 frames in Menu reaches the door that loads Tutorial.
        Frames(150, KeyCode.D);
        Assert.Equal("Tutorial", Engine.scene);
    }

    [Fact]
    public void OneMusicLivesAcrossScenes()
    {
        Load("Menu");
        var music = Find("Musica");
        // Loading Tutorial must leave exactly one Musica, and it must be the same object that came
        // from Menu.
        Load("Tutorial");
        Frames(1);
        Assert.Equal(1, Copies("Musica"));
        Assert.Same(music, Find("Musica"));
    }

    [Fact]
    public void DebugRestartPutsThePlayerBack()
    {
        Load("Tutorial");
        Frames(30, KeyCode.D);
        // After 30 frames walking right, one frame with R puts the player back at x 0.
        Frames(1, KeyCode.R);
        Assert.Equal(0, Player.transform.position.x, 2);
    }

    [Fact]
    public void PlatformSnapsOntoItsTarget()
    {
        var target = new GameObject("Target").transform;
        target.position = new Vector3(5, 0);
        // With its target at x 5, a platform 0.3 away is left where it is, while one 0.15 away and
        // 0.1 up is snapped exactly onto the target.
        var platform = new GameObject("Platform").AddComponent<Platform>();
        platform.target = target;
        platform.transform.position = new Vector3(4.7f, 0);
        Frames(2);
        Assert.Equal(4.7f, platform.transform.position.x);
        platform.transform.position = new Vector3(4.85f, 0.1f);
        Frames(1);
        Assert.Equal((5f, 0f), (platform.transform.position.x, platform.transform.position.y));
    }

    [Fact]
    public void BulletCleanerDestroysWhatEntersIt()
    {
        var cleaner = new GameObject("Cleaner");
        // Both boxes here are 3D unit boxes: at x 3 the bullet is apart from the cleaner, and at x
        // 0.5 the two overlap, since 0.5 is less than the half widths added (1). The cleaner then
        // destroys the bullet but not itself.
        cleaner.AddComponent<BoxCollider>().isTrigger = true;
        cleaner.AddComponent<CleanBullet>();
        var bullet = new GameObject("Bullet");
        bullet.AddComponent<BoxCollider>();
        bullet.transform.position = new Vector3(3, 0);
        Frames(2);
        Assert.False(Gone(bullet));
        bullet.transform.position = new Vector3(0.5f, 0);
        Frames(1);
        Assert.True(Gone(bullet) && !Gone(cleaner));
    }

    [Fact]
    public void SingletonHandsOutOneInstance()
    {
        // Two separate Singleton objects must hand out the very same instance.
        Assert.Same(new Singleton().GetInstance(), new Singleton().GetInstance());
    }
}
