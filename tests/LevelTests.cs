/*
 * Runs the LevelBoss scene, and BossFight once, to check input reading, walking and jumping,
 * pausing, the gun pickup and its two beams, moving and spinning objects, dialogue and trigger
 * zones. Run takes a string of held keys, a frame count, mouse or scroll values or a button click.
 * Enter reloads the scene and drops the player into a named zone for one frame.
 */
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void InputHandlerReadsTheMainMapThroughPlayerInput()
    {
        Load("LevelBoss");
        InputHandler input = Get<InputHandler>("Player");
        // W alone reads as straight ahead, (0, 1). A on the next run reads as (-1, 0).
        Run("W LeftShift Space");
        Assert.Equal(new Vector2(0, 1), input.GetMovementInput());
        Assert.True(input.GetSprintInput());
        Assert.True(input.GetJumpInput());

        // Jump is only the frame the key went down; Sprint lasts while held.
        Run("A LeftShift Space");
        Assert.Equal(new Vector2(-1, 0), input.GetMovementInput());
        Assert.True(input.GetSprintInput());
        Assert.False(input.GetJumpInput());

        // A map not enabled reads neutral values.
        input.controls = new PlayerInput();
        Assert.Equal(Vector2.zero, input.GetMovementInput());
        Assert.False(input.GetSprintInput());
    }

    [Fact]
    public void PlayerWalksSprintsFasterStopsAndJumpsOnlyFromTheGround()
    {
        Load("LevelBoss");
        Rigidbody body = Get<Rigidbody>("Player");
        Run("20 W");
        float walk = body.velocity.z;
        // Twenty walking frames reach between 4 and 5 on z. Sprinting must add at least 3 more and
        // stay at or under 10.
        Assert.InRange(walk, 4, 5);
        Run("20 W LeftShift");
        Assert.InRange(body.velocity.z, walk + 3, 10);
        // One frame with no keys brings the z velocity straight to 0.
        Run("");
        Assert.Equal(0, body.velocity.z);

        Run("Space");
        Assert.Equal(5, body.velocity.y);
        Run("10");
        Run("Space");
        // Gravity takes about 9.81 × 0.02 ≈ 0.2 from the 5 each step. A value between 2 and 3
        // therefore shows that pressing Space in mid-air gave no new jump.
        Assert.InRange(body.velocity.y, 2, 3);
        // It lands back on the ground.
        Run("100");
        Assert.Equal((0f, 1f), (body.velocity.y, body.transform.position.y));
    }

    [Fact]
    public void EscapePausesAndResumesAndThePauseButtonsWork()
    {
        Load("LevelBoss");
        Run("Escape");
        Assert.True(Find("PausePanel").activeSelf);
        Assert.Equal((0f, CursorLockMode.None), (Time.timeScale, Cursor.lockState));
        // The empty frame lets Escape go up, so the next Run is a fresh press that closes the
        // panel.
        Run("");
        Run("Escape");
        Assert.False(Find("PausePanel").activeSelf);
        Assert.Equal((1f, CursorLockMode.Locked), (Time.timeScale, Cursor.lockState));

        Run("Escape");
        Run("click PauseManager.Resume");
        Assert.False(Find("PausePanel").activeSelf);
        Assert.Equal(1, Time.timeScale);

        Run("Escape");
        Run("click PauseManager.Restart");
        Assert.Equal(("LevelBoss", 1f), (ActiveScene, Time.timeScale));
        Assert.False(Find("PausePanel").activeSelf);
        Run("Escape");
        Run("click PauseManager.Quit");
        Assert.Equal(("MainMenu", 1f), (ActiveScene, Time.timeScale));
    }

    [Fact]
    public void GunPickupPromptsInRangeAndETakesTheGun()
    {
        Load("LevelBoss");
        Run("40 W");
        Assert.True(Find("PickupPrompt").activeSelf);
        // Walking back out hides the prompt, and pressing E out of range leaves the guns untaken.
        Run("40 S");
        Assert.False(Find("PickupPrompt").activeSelf);
        Run("E");
        Assert.False(Find("Guns").activeSelf);

        Run("40 W");
        Run("E");
        Assert.False(Find("PickupPrompt").activeSelf);
        Assert.False(Find("Gun").activeSelf);
        Assert.True(Find("Guns").activeSelf);
        Assert.True(Find("ChargeBar").activeSelf);
    }

    [Fact]
    public void OneBeamAtATimeSetsTheHitSpeedFromTheSharedPower()
    {
        Load("LevelBoss");
        Run("40 W");
        Run("E");
        // 153 over 255 gives the 0.6 that the slow beam sets as the platform's speed.
        GunController.BeamPower = 153;
        Run("Mouse0");
        Run("");
        Assert.True(Find("SlowGunBeam").activeSelf);
        Assert.Equal(0.6f, Get<PlatformMoveController>("Platform").speed, 4);

        Run("Mouse1");
        Assert.False(Find("SlowGunBeam").activeSelf);
        Assert.True(Find("SpeedGunBeam").activeSelf);
        // Scrolling up raises the power only while the speed beam is out, up to 255.
        GunController.BeamPower = 254;
        Run("scroll=1");
        Run("");
        Assert.Equal(255, GunController.BeamPower);
        Assert.Equal(1, GunController.chargeBar.fillAmount);
        // Mouse1 again puts the speed beam away. After that, scrolling up leaves the power at 100.
        Run("Mouse1");
        GunController.BeamPower = 100;
        Run("scroll=1");
        Assert.Equal(100, GunController.BeamPower);

        // Down only while the slow beam is out, down to 0.
        Run("Mouse0");
        GunController.BeamPower = 2;
        Run("scroll=-1");
        Run("");
        // At 0 the slowed platform stops and the charge bar empties, just as at 255 the bar was
        // full.
        Assert.Equal(0, GunController.BeamPower);
        Assert.Equal(0, Get<PlatformMoveController>("Platform").speed);
        Assert.Equal(0, GunController.chargeBar.fillAmount);
    }

    [Fact]
    public void SpeedChangeablesMoveAtTheSpeedTheyAreGiven()
    {
        Load("LevelBoss");
        // The platform moves its speed each physics step and turns back past its far point.
        var platform = Get<PlatformMoveController>("Platform");
        platform.ChangeSpeed(1);
        Run("3");
        Assert.Equal(15.05f, platform.transform.position.z, 3);
        // Six more steps at 1 a step move it only 4. It must have passed its far point and come
        // back, which GetDir's z of -1 confirms.
        Run("6");
        Assert.Equal(19.05f, platform.transform.position.z, 3);
        Assert.Equal(-1, platform.GetDir().z, 3);

        var fan = Get<FanSpin>("Fan");
        var spinning = Get<SpiningThing>("SpinningThing");
        fan.ChangeSpeed(2);
        spinning.ChangeSpeed(2);
        fan.transform.rotation = Quaternion.identity;
        spinning.transform.rotation = Quaternion.identity;
        Run("");
        // 2 times 90 times 0.02 s: 3.6 degrees.
        Assert.Equal(Sin(3.6f), fan.transform.right.y, 4);
        Assert.Equal(Sin(3.6f), spinning.transform.forward.y, 4);

        Load("BossFight");
        var projectile = Get<BossProjectile>("BossProjectile");
        float x = projectile.transform.position.x;
        projectile.ChangeSpeed(3);
        Run("2");
        Assert.Equal(3, projectile.rb.velocity.x);
        // The expected shift is one 0.02 s step at the new speed of 3 and one at 0.7. So the new
        // speed takes hold after the first of the two frames.
        Assert.Equal(x + 0.06f + 0.7f * 0.02f, projectile.transform.position.x, 4);
    }

    [Fact]
    public void DialogueTypesALetterAFrameAdvancesEndsAndStartsAgain()
    {
        Load("LevelBoss");
        var text = Get<TMPro.TextMeshProUGUI>("DialogueText");
        Run("T");
        Assert.True(Find("DialoguePanel").activeSelf);
        // The first letter appears on the frame T is pressed. Three frames later all of "Hi!" is
        // shown, one letter a frame.
        Assert.Equal("H", text.text);
        Run("3");
        Assert.Equal("Hi!", text.text);
        Run("T");
        Run("20");
        Assert.Equal("Take the guns.", text.text);
        // A T after the last sentence closes the panel.
        Run("T");
        Assert.False(Find("DialoguePanel").activeSelf);

        // The empty frame lets T go up, so the next T restarts the dialogue at its first letter.
        Run("");
        Run("T");
        Assert.True(Find("DialoguePanel").activeSelf);
        Assert.Equal("H", text.text);
        // Advancing mid-sentence drops the rest of it.
        Run("");
        Run("T");
        Run("20");
        Assert.Equal("Take the guns.", text.text);

        // The player walking in starts it too.
        Load("LevelBoss");
        Find("Player").transform.position = Find("NPC").transform.position;
        Run("");
        Assert.True(Find("DialoguePanel").activeSelf);
    }

    /// <summary>
    /// Reloads LevelBoss, places the player at the zone's position and runs one frame so the zone
    /// reacts, then returns the player.
    /// </summary>
    static GameObject Enter(string zone)
    {
        Load("LevelBoss");
        Find("Player").transform.position = Find(zone).transform.position;
        Run("");
        return Find("Player");
    }

    [Fact]
    public void ZonesActOnThePlayersEntryOrTouch()
    {
        Enter("BoingPad");
        Assert.True(Get<AudioSource>("BoingSound").isPlaying);

        // 500 for one 0.02 s physics step.
        Assert.Equal(10, Enter("TunnelObstacle").GetComponent<Rigidbody>().velocity.z, 3);

        // The cutscene zone hides the player and shows Cutscene1. The death zone shows FledMenu,
        // stops time and frees the cursor.
        Assert.False(Enter("CutsceneZone").activeSelf);
        Assert.True(Find("Cutscene1").activeSelf);

        Enter("Death");
        Assert.True(Find("FledMenu").activeSelf);
        Assert.Equal((0f, CursorLockMode.None), (Time.timeScale, Cursor.lockState));

        Enter("LoaderToBoss");
        Assert.Equal("BossFight", ActiveScene);
    }

    [Fact]
    public void GunStandAndRotatorTurn()
    {
        Load("LevelBoss");
        Find("Gun").transform.rotation = Quaternion.identity;
        Find("Rotator").transform.rotation = Quaternion.identity;
        Run("");
        // In one 0.02 s frame the gun turns 1.8 degrees and the rotator 0.9, which is 90 and 45
        // degrees a second.
        Assert.Equal(Sin(1.8f), Find("Gun").transform.forward.x, 4);
        Assert.Equal(Sin(0.9f), Find("Rotator").transform.forward.x, 4);
    }
}
