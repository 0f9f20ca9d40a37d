/*
 * Checks the rules the Jobs tests rest on, using the Tutorial scene or small hand-built setups. It
 * covers how high a jump rises and how long it falls with and without BetterJump, where the moving
 * floor turns, which hits take hp from a HealthScript, and when a patroller turns at a ledge.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class Rules : Play
{
    /// <summary>The highest point of a jump with W held for that many frames, and the frames it falls.</summary>
    static (float apex, int down) Jump(int held, bool betterJump)
    {
        Load("Tutorial");
        Player.GetComponent<BetterJump>().enabled = betterJump;
        float apex = 0;
        int down = 0;
        // At least 5 frames run so the jump can leave y 0. The loop then stops once the player is
        // back at or below 0.01, or after 200 frames. down counts the frames in which y fell.
        for (int i = 0; i < 200 && (i < 5 || Player.transform.position.y > 0.01f); i++)
        {
            float y = Player.transform.position.y;
            Frames(1, i < held ? new[] { KeyCode.W } : new KeyCode[0]);
            if (Player.transform.position.y < y) down++;
            apex = Math.Max(apex, Player.transform.position.y);
        }
        return (apex, down);
    }

    [Fact]
    public void ReleasedJumpIsCutShortAndFallsAreFaster()
    {
        // Let go after 2 frames, the jump with BetterJump peaks more than 0.1 lower; held for 60
        // frames, it spends fewer frames falling.
        Assert.True(Jump(2, true).apex < Jump(2, false).apex - 0.1f);
        Assert.True(Jump(60, true).down < Jump(60, false).down);
    }

    [Fact]
    public void MovingFloorTurnsBackAtEachEnd()
    {
        Load("Tutorial");
        var floor = Find("MovingFloor").transform;
        float start = floor.position.x, far = start, back = far;
        for (int i = 0; i < 500; i++)
        {
            Frames(1);
            far = Math.Max(far, floor.position.x);
            // back tracks the lowest x only after the floor has passed 9.8, so it measures the
            // return end and not the start.
            back = far > 9.8f ? Math.Min(back, floor.position.x) : far;
        }
        // The far end must lie near 10 and the return end within 0.15 of the start, and by the end
        // the floor must be moving away from that end again.
        Assert.InRange(far, 9.85f, 10);
        Assert.InRange(back, start, start + 0.15f);
        Assert.True(floor.position.x > back + 1);
    }

    [Fact]
    public void OnlyTheOtherSideDealsDamage()
    {
        var enemy = new GameObject("Enemy");
        enemy.AddComponent<BoxCollider2D>();
        var health = enemy.AddComponent<HealthScript>();
        health.hp = 3;
        T Hit<T>() where T : MonoBehaviour
        {
            var hit = new GameObject(typeof(T).Name);
            hit.AddComponent<BoxCollider2D>().isTrigger = true;
            return hit.AddComponent<T>();
        }

        // A shot marked as the enemy's own takes no hp and stays; a player's shot takes one hp and
        // is destroyed.
        var own = Hit<ShotScript>();
        own.isEnemyShot = true;
        Frames(2);
        Assert.Equal(3, health.hp);
        Assert.False(Gone(own));
        GameObject.Destroy(own.gameObject);
        var shot = Hit<ShotScript>();
        Frames(2);
        Assert.Equal(2, health.hp);
        Assert.True(Gone(shot));

        // A sword takes one hp and stays.
        var sword = Hit<SwordScript>();
        Frames(2);
        Assert.Equal(1, health.hp);
        Assert.False(Gone(sword));
        // Turning the sword's collider off and on again makes a fresh contact, and the last hp
        // destroys the enemy.
        sword.GetComponent<BoxCollider2D>().enabled = false;
        Frames(1);
        sword.GetComponent<BoxCollider2D>().enabled = true;
        Frames(2);
        Assert.True(Gone(enemy));
    }

    /// <summary>A patroller on a ledge from x 0 to 4, with the player far off to the right or inside its trigger.</summary>
    static Transform Patroller(float playerX)
    {
        var ground = new GameObject("Ledge") { tag = "plataforma" };
        // The ledge is 4 wide and centred at x 2, so it spans x 0 to 4. Its top is at y -0.5. The
        // ground probe sits 0.7 ahead of the patroller and 0.3 below it.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(4, 1);
        ground.transform.position = new Vector3(2, -1);
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<BoxCollider2D>();
        player.transform.position = new Vector3(playerX, 0);
        var patroller = new GameObject("Patroller");
        patroller.AddComponent<BoxCollider2D>();
        // The second box, a trigger 8 by 3, spots the player. Around x 2 it spans x -2 to 6, so a
        // player at 5 starts inside it and one at 30 does not.
        var spotting = patroller.AddComponent<BoxCollider2D>();
        spotting.isTrigger = true;
        spotting.size = new Vector2(8, 3);
        var walk = patroller.AddComponent<Enemy2Controller>();
        walk.speed = 2;
        walk.groundDetection = new GameObject("GroundDetection").transform;
        walk.groundDetection.parent = patroller.transform;
        walk.groundDetection.localPosition = new Vector3(0.7f, -0.3f);
        patroller.transform.position = new Vector3(2, 0);
        return patroller.transform;
    }

    [Fact]
    public void PatrollerTurnsAtALedgeButNotWhileThePlayerIsSpotted()
    {
        var alone = Patroller(30);
        Frames(100);
        Assert.InRange(alone.position.x, 0, 4);
        // Reset clears the first setup before the second is built.
        Engine.Reset();
        var chasing = Patroller(5);
        for (int i = 0; i < 100; i++)
        {
            Frames(1);
            // While it chases, the patroller must never turn (rotation.y stays 0), and it must
            // walk past the ledge end at x 4.
            Assert.Equal(0, chasing.rotation.y);
        }
        Assert.True(chasing.position.x > 4);
    }
}
