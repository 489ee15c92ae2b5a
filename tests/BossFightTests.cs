/*
 * Plays the BossFight scene through SceneTest's Load and Run. The tests check the opening
 * cutscene, the boss's health stages under the merged beam, and the win and loss panels with their
 * buttons.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BossFightTests : SceneTest
{
    [Fact]
    public void CutscenePlaysOnceSwapsThePensAndBringsThePlayerBack()
    {
        // Console output is captured so that the clip names printed by the audio stub can be
        // checked. It is put back before the last asserts.
        TextWriter screen = Console.Out;
        var heard = new StringWriter();
        Console.SetOut(heard);
        Load("BossFight");
        // The player stays hidden while the cutscene runs. Thirty frames in, the pens have
        // swapped.
        Assert.False(Find("Player").activeSelf);
        Run("30");
        Assert.False(Find("Pen").activeSelf);
        Assert.True(Find("BossPen").activeSelf);

        // A second entry does not start it again.
        Find("Player").SetActive(true);
        Run("");
        Assert.True(Find("Player").activeSelf);

        Run("80");
        Console.SetOut(screen);
        Assert.False(Find("CutsceneCamera").activeSelf);
        Assert.Null(GameObject.Find("BossCutscene"));
        Assert.Contains("BossCutscene plays BossSeba", heard.ToString());
        Assert.Contains("BossCutscene plays Vii", heard.ToString());
    }

    [Fact]
    public void MergedBeamDrainsTheBossThroughItsStagesAndFWins()
    {
        Load("BossFight");
        Run("110");
        var boss = Get<BossAI>("Boss");
        var tunnel = Get<TunnelMovement>("Player");
        Run("Mouse0");
        Run("10");
        // 1990 out of 2000 gives the 0.995 that the health bar must show.
        Assert.Equal(1990, boss.health);
        Assert.Equal(0.995f, Get<UnityEngine.UI.Image>("HealthBar").fillAmount, 4);

        // Each lower health step slows the tunnel by 5 and moves the boss 5 further along z. One
        // frame after each step is enough to apply it.
        foreach (var (health, speed, z) in new[] { (1500f, 30f, 55f), (1000f, 25f, 60f), (800f, 20f, 65f), (200f, 15f, 70f) })
        {
            boss.health = health;
            Run("");
            Assert.Equal((speed, z), (tunnel.speed, boss.transform.position.z));
        }
        Assert.True(Find("PressF").activeSelf);

        Run("F");
        Run("");
        Assert.True(Find("WinPanel").activeSelf);
        Assert.False(Find("Boss").activeSelf);
        Assert.Equal((0f, 0f), (tunnel.speed, Time.timeScale));
        Run("click BossAI.BackToMenu");
        Assert.Equal(("MainMenu", 1f), (ActiveScene, Time.timeScale));
    }

    [Fact]
    public void WithTheBeamOffTheBossIsSparedAndTheCounterLoses()
    {
        Load("BossFight");
        Run("110");
        var boss = Get<BossAI>("Boss");
        Run("Mouse0");
        Run("5");
        // A second Mouse0 turns the beam off, so five more frames leave the health where it stood.
        Run("Mouse0");
        float health = boss.health;
        Run("5");
        Assert.False(boss.hovered);
        Assert.Equal(health, boss.health);

        boss.counter = 0.5f;
        Run("30");
        Assert.True(Find("LostPanel").activeSelf);
        Assert.Equal(0, Time.timeScale);

        Run("click BossAI.Restart");
        Assert.Equal("BossFight", ActiveScene);
        Assert.False(Find("LostPanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }
}
