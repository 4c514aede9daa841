/*
 * Checks the guards behind the feature tests: locked levels, cooldowns and blocking, the survival
 * record rule, progress that only grows, bad scene loads, and single service objects. Each test
 * starts fresh through Play and checks results with the same helpers.
 */
using calvolor.services;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The rules and error paths that the jobs rest on.
public class RuleTests : Play
{
    [Fact]
    public void LockedLevelDoesNotLoad()
    {
        // With cleared prefs level 2 is locked, so the click leaves the chooser in place.
        Do("click PlayButton", "click NormalButton", "click 2_Level_Button");
        Assert.Equal("ChoseLevel", Engine.SceneName);
    }

    [Fact]
    public void AttackAndPunchWaitForCooldownsAndBlock()
    {
        ToLevel1();
        // Nothing lands just after entering Level1; after 2 s one attack lands, and an attack,
        // punch and block straight after it change nothing and leave the player not blocking.
        Do("click BlockButton", "click AttackButton", "click PunchButton");
        Assert.Equal(100, Part<HPEnemy>("Enemy1").HP);
        Do("wait 2", "click AttackButton");
        int hp = Part<HPEnemy>("Enemy1").HP;
        Assert.True(hp < 100);
        Do("click AttackButton", "click PunchButton", "click BlockButton");
        Assert.Equal(hp, Part<HPEnemy>("Enemy1").HP);
        Assert.False(Part<Atack>("Player").Blocking);
    }

    [Fact]
    public void BlockedStrikeCostsNoHP()
    {
        ToLevel1();
        // Taking one point off lets the enemy come and strike while the block is held: 1.8 s later
        // its strike flag is set but player HP stays 100, and the next strike, within 1.5 s,
        // lands.
        Part<HPEnemy>("Enemy1").HP = 99;
        Do("click BlockButton", "wait 1.8");
        Assert.True(Part<Animator>("Enemy1Model").GetBool("AtackL") || Part<Animator>("Enemy1Model").GetBool("AtackR"));
        Assert.Equal(100, Part<HPPlayer>("Player").HP);
        Do("wait 1.5");
        Assert.True(Part<HPPlayer>("Player").HP < 100);
    }

    [Fact]
    public void SurvivalRecordNeedsBothKillsAndTimeBeaten()
    {
        // Two seconds with no kills beats the stored 1 s but not the 5 kills, so neither stored
        // value may change.
        PlayerPrefs.SetInt("Survival_Kills_Value", 5);
        PlayerPrefs.SetInt("Survival_Time_Value", 1);
        ToSurvival();
        Do("wait 2");
        Part<Survival_HP_Player>("Player").HP = 0;
        Do("wait 0.1");
        Assert.Equal(5, PlayerPrefs.GetInt("Survival_Kills_Value"));
        Assert.Equal(1, PlayerPrefs.GetInt("Survival_Time_Value"));
    }

    [Fact]
    public void WinSavesProgressOnlyUpward()
    {
        // Winning level 2 while status 3 is stored must leave 3 in place.
        PlayerPrefs.SetInt("Curr_Status_Level", 3);
        Do("click PlayButton", "click NormalButton", "click 2_Level_Button");
        Part<HPEnemy>("Enemy1").HP = 0;
        Part<HPEnemy>("Enemy2").HP = 0;
        Do("wait 0.1");
        Assert.True(Shown("WinPanel"));
        Assert.Equal(3, PlayerPrefs.GetInt("Curr_Status_Level"));
    }

    [Fact]
    public void UnknownSceneLogsAnErrorAndLoadsNothing()
    {
        // An unknown scene name must be reported on the console, and the load by index must leave
        // the menu showing.
        Assert.Contains("Scene 'Nowhere' couldn't be loaded", Printed(() => SceneManager.LoadScene("Nowhere")));
        SceneManager.LoadScene(9);
        Do("wait 0.1");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.True(Shown("PlayButton"));
    }

    [Fact]
    public void SecondAnalyticsOrServiceRemovesItself()
    {
        // Going back to the menu builds that scene again, yet exactly one Services object and one
        // Analytics object may remain, and they must hold the first instances; GetService finds
        // the service through FindObjectOfType.
        AudioService audio = ServiceManager.GetInstance().GetService<AudioService>();
        Analytics analytics = Analytics.instance;
        Do("click PlayButton", "click NormalButton", "click MainMenuButton");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Single(Engine.Objects, o => o.name == "Services");
        Assert.Single(Engine.Objects, o => o.name == "Analytics");
        Assert.Same(audio, ServiceManager.GetInstance().GetService<AudioService>());
        Assert.Same(analytics, Analytics.instance);
        Assert.Contains("ChoseLevel", Prime31.FlurryAnalytics.Events);
    }
}
