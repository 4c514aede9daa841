/*
 * Plays each feature of the game from start to finish through Play's helpers: typed commands go to
 * Host, then the test checks the scene name, found objects, component fields, PlayerPrefs and the
 * records kept by the AdinCube and Flurry stubs. Each test begins with cleared prefs at the menu.
 * Some tests call Host.Start again partway through to begin a new session that keeps PlayerPrefs,
 * which is how saved progress and records are checked. Timing rests on "wait" commands, so pairs
 * of waits such as 2.9 s and then 0.2 s more bound when a delayed step must happen. AdinCube's
 * counters are static and no test resets them, so ad checks compare against a value read first.
 */
using System.Collections.Generic;
using System.Linq;
using calvolor.services;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test for each job of the game, played as a person plays it.
public class JobTests : Play
{
    [Fact]
    public void MainMenuRestoresSavedStateAndOpensTheModes()
    {
        PlayerPrefs.SetFloat("Music_Value", 0.4f);
        PlayerPrefs.SetInt("Survival_Kills_Value", 3);
        PlayerPrefs.SetInt("Survival_Time_Value", 42);
        // Host.Start runs again because the constructor's start happened before these prefs were
        // set; the menu is expected to read the music volume and the survival records when it
        // starts.
        Host.Start();
        Assert.Equal(0.4f, Playing("MenuTheme").volume);
        Assert.Contains("Menu", Prime31.FlurryAnalytics.Events);
        Assert.True(Shown("PlayButton"));
        // The mode buttons and the music slider must stay hidden until their panels open, and
        // Shown reports them hidden because GameObject.Find then gives null.
        Assert.False(Shown("NormalButton") || Shown("MusicSlider"));
        Do("click SettingsButton");
        Assert.Equal(0.4f, Part<Slider>("MusicSlider").value);
        Do("click MainButton", "click PlayButton");
        Assert.Equal("Max Life Time : 42", Text("MaxLifeTimeText"));
        Assert.Equal("Max Kills : 3", Text("MaxKillsText"));
        Do("click NormalButton");
        Assert.Equal("ChoseLevel", Engine.SceneName);
        Host.Start();
        // In a second session the quit click is expected to make Host.Do report false.
        Assert.False(Host.Do("click QuitButton"));
    }

    [Fact]
    public void SettingsSetTheVolumesOfWhatPlaysAndSaveThem()
    {
        // Music at 0.3 must reach the menu theme while it plays, and both slider values must be
        // saved under their keys.
        Do("click SettingsButton", "slide MusicSlider 0.3", "slide SoundSlider 0.6");
        Assert.Equal(0.3f, Playing("MenuTheme").volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Music_Value"));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("Sound_Value"));
        // The music button is a toggle: the first click mutes to 0, and the second restores the
        // slider's 0.3 rather than full volume.
        Do("click MusicButton");
        Assert.Equal(0f, Playing("MenuTheme").volume);
        Do("click MusicButton");
        Assert.Equal(0.3f, Playing("MenuTheme").volume);
        // The 0.6 sound setting must carry across scenes to the attack sound in Level1.
        Do("click MainButton", "click PlayButton", "click NormalButton", "click 1_Level_Button", "wait 2.1", "click AttackButton", "wait 0.6");
        Assert.Equal(0.6f, Playing("Attack").volume);
    }

    [Fact]
    public void LevelChooserShowsProgressAndPages()
    {
        // With a stored status of 1, level 1 must show as completed, level 2 as open and level 3
        // as closed; sprite names are compared exactly as the game spells them.
        PlayerPrefs.SetInt("Curr_Status_Level", 1);
        Do("click PlayButton", "click NormalButton");
        Assert.Equal("Complited", Part<Image>("1_Level_Button").sprite.name);
        Assert.Equal("Open", Part<Image>("2_Level_Button").sprite.name);
        Assert.Equal("Closed", Part<Image>("3_Level_Button").sprite.name);
        // A closed level hides its number text, and level 6 sits on the next page, so it is found
        // only after NextButton is clicked, which in turn hides page one.
        Assert.False(Part<Text>("3_Level_Text").enabled);
        Assert.False(Shown("6_Level_Button"));
        Do("click NextButton");
        Assert.Equal("Closed", Part<Image>("6_Level_Button").sprite.name);
        Assert.False(Shown("1_Level_Button"));
        Do("click BackButton", "click 2_Level_Button");
        Assert.Equal("Level1", Engine.SceneName);
    }

    [Fact]
    public void LoadingShowsAnAdThenTheLevel()
    {
        // Interstitial.Shown is a static count that survives between tests, so the check is made
        // relative to the value read before the click.
        int interstitials = AdinCube.Interstitial.Shown;
        Do("click PlayButton", "click NormalButton", "click LoadingButton");
        Assert.Equal(interstitials + 1, AdinCube.Interstitial.Shown);
        // The loading click must show one interstitial and hide the banner, which the AdinCube
        // stub records as a null position.
        Assert.Null(AdinCube.Banner.Shown);
        Assert.True(Shown("LoadingText"));
        Assert.False(Shown("Levels"));
        // The switch to scene01 must come between 2.9 and 3.1 seconds after the click.
        Do("wait 2.9");
        Assert.Equal("ChoseLevel", Engine.SceneName);
        Do("wait 0.2");
        Assert.Equal("scene01", Engine.SceneName);
        Host.Start();
        Do("click PlayButton", "click NormalButton", "click 1_Level_Button");
        Assert.Equal("Loading", Engine.SceneName);
        Do("wait 0.2");
        // The w of a unit quaternion is cos of half the turn angle, so a value from 0.5 to 0.9
        // means the spinner has turned about 52 to 120 degrees in 0.2 s, if it started unrotated.
        Assert.InRange(GameObject.Find("Spinner").transform.rotation.w, 0.5f, 0.9f);
        Do("wait 2.1");
        Assert.Equal("Level1", Engine.SceneName);
    }

    [Fact]
    public void FightingHurtsTheTargetAndRunsTheCooldowns()
    {
        ToLevel1();
        Do("click PunchButton");
        int afterPunch = Part<HPEnemy>("Enemy1").HP;
        // Enemy HP starts at 100, so this range means one punch removes 25 to 34 points, and the
        // HP text must show that same value.
        Assert.InRange(afterPunch, 66, 75);
        Assert.Equal("Target HP: " + afterPunch + "/100", Text("TargetHPText"));
        // xUnit's precision argument rounds both values to one decimal place, so z must lie
        // roughly between 3.15 and 3.25.
        Assert.Equal(3.2f, GameObject.Find("Enemy1").transform.position.z, 1);
        Assert.InRange(Part<Image>("PunchBar").fillAmount, 0.9f, 1f);
        Assert.InRange(Part<Image>("AttackBar").fillAmount, 0.9f, 1f);
        // After 1.5 s the attack is allowed again and must take a further 20 to 29 points.
        Do("wait 1.5", "click AttackButton");
        Assert.InRange(Part<HPEnemy>("Enemy1").HP, afterPunch - 29, afterPunch - 20);
        Assert.Equal("Target HP: " + Part<HPEnemy>("Enemy1").HP + "/100", Text("TargetHPText"));
    }

    [Fact]
    public void HurtEnemyClosesInAndStrikes()
    {
        ToLevel1();
        // 1.3 s after the punch, the hurt enemy must be near z 1.2 and must have struck once: 86
        // to 90 HP means a hit of 10 to 14 points from 100.
        Do("click PunchButton", "wait 1.3");
        Assert.Equal(1.2f, GameObject.Find("Enemy1").transform.position.z, 1);
        int hp = Part<HPPlayer>("Player").HP;
        Assert.InRange(hp, 86, 90);
        Assert.Equal("HP: " + hp + "/100", Text("HPText"));
        // The bar fill must equal HP/100 exactly (88 HP gives 0.88), and the damage image must be
        // enabled after the hit.
        Assert.Equal(hp / 100f, Part<Image>("HPBar").fillAmount);
        Assert.True(Part<Image>("Damage_Image").enabled);
        Do("wait 1.5");
        // A second strike of 10 to 14 points is due within the next 1.5 s.
        Assert.InRange(Part<HPPlayer>("Player").HP, hp - 14, hp - 10);
        Host.Start();
        ToSurvival();
        // After 4 s in survival the enemy must be attacking with one of its two animator flags;
        // moving the player away to z -20 must clear both flags within 1.6 s.
        Do("wait 4");
        Animator enemy = Part<Animator>("Enemy1Model");
        Assert.True(enemy.GetBool("AtackL") || enemy.GetBool("AtackR"));
        GameObject.Find("Player").transform.position = new Vector3(0, 0, -20);
        Do("wait 1.6");
        Assert.False(enemy.GetBool("AtackL") || enemy.GetBool("AtackR"));
    }

    [Fact]
    public void TwoKillsWinAndUnlockTheNextLevel()
    {
        ToLevel1();
        Part<HPEnemy>("Enemy1").HP = 0;
        // One kill is not enough: a full second later the win panel is still hidden, and it
        // appears only once the second enemy also reaches 0 HP.
        Do("wait 1");
        Assert.False(Shown("WinPanel"));
        Part<HPEnemy>("Enemy2").HP = 0;
        Do("wait 0.1");
        Assert.True(Shown("WinPanel"));
        // A win stops time through Time.timeScale 0 and stores status 1, which marks level 1
        // completed; Restart must set timeScale back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Curr_Status_Level"));
        Do("click RestartButton");
        Assert.Equal(1, Time.timeScale);
        Part<HPPlayer>("Player").HP = 0;
        Do("wait 0.1");
        Assert.True(Shown("LosePanel"));
        // The new session keeps PlayerPrefs, so the saved win must show in the level chooser.
        Host.Start();
        Do("click PlayButton", "click NormalButton");
        Assert.Equal("Complited", Part<Image>("1_Level_Button").sprite.name);
        Assert.Equal("Open", Part<Image>("2_Level_Button").sprite.name);
    }

    [Fact]
    public void SurvivalCountsKillsAndKeepsTheRecord()
    {
        ToSurvival();
        Do("wait 1");
        // The survival enemy must move below z 4 within a second, while the player stands still
        // and makes no step or jump sound.
        Assert.True(GameObject.Find("Enemy1").transform.position.z < 4);
        Assert.Null(Playing("Step") ?? Playing("Jump"));
        Do("wait 3");
        // A killed survival enemy must be moved exactly to the origin, because Vector3 equality
        // here compares each field, and it must be counted as one kill.
        Part<AI_HP>("Enemy1").HP = 0;
        Do("wait 0.1");
        Assert.Equal(Vector3.zero, GameObject.Find("Enemy1").transform.position);
        Assert.Equal("Kills : 1", Text("KillsText"));
        Part<Survival_HP_Player>("Player").HP = 0;
        Do("wait 0.1");
        // Life time is shown in whole seconds: the waits of 1 + 3 + 0.1 s read as 4, and both
        // values beat the cleared records, so the menu must show them as the new maxima.
        Assert.Equal("Life Time : 4", Text("EndTimeText"));
        Assert.Equal("Kills : 1", Text("EndKillsText"));
        Do("click PauseButton", "click MenuButton", "click PlayButton");
        Assert.Equal("Max Life Time : 4", Text("MaxLifeTimeText"));
        Assert.Equal("Max Kills : 1", Text("MaxKillsText"));
    }

    [Fact]
    public void SurvivalMenusPauseSetAndLeave()
    {
        ToSurvival();
        Assert.NotNull(Playing("Soundtrack"));
        Do("click PauseButton");
        // Pause stops time; music set to 0.2 and then muted gives 0, and unmuting followed by
        // Continue must restore 0.2 and timeScale 1.
        Assert.Equal(0, Time.timeScale);
        Do("click SettingsButton", "slide MusicSlider 0.2", "click MusicButton");
        Assert.Equal(0f, Playing("Soundtrack").volume);
        Do("click MusicButton", "click BackButton", "click ContinueButton");
        Assert.Equal(0.2f, Playing("Soundtrack").volume);
        Assert.Equal(1, Time.timeScale);
        // Restart from the pause menu must also unpause, and the menu button must lead back to a
        // menu that can still load Level1.
        Do("click PauseButton", "click RestartButton");
        Assert.Equal(1, Time.timeScale);
        Do("click PauseButton", "click MenuButton", "click PlayButton", "click NormalButton", "click 1_Level_Button", "wait 2.1");
        Assert.Equal("Level1", Engine.SceneName);
        Host.Start();
        ToSurvival();
        Do("click PauseButton");
        Assert.False(Host.Do("click QuitButton"));
    }

    [Fact]
    public void FoodLevelMovesRelativeToTheCameraAndCountsFood()
    {
        ToScene01();
        // A yaw of 90 degrees turns forward (0,0,1) into (sin 90, 0, cos 90) = (1,0,0), so a
        // forward stick must move the player along +x while z stays near 0, with the run flag set.
        Camera.main.transform.eulerAngles = new Vector3(0, 90, 0);
        Do("stick Vertical 1", "wait 0.5");
        Transform player = GameObject.Find("Player").transform;
        Assert.True(player.position.x > 1 && System.Math.Abs(player.position.z) < 0.1f);
        Assert.True(Part<Animator>("Player").GetBool("Run"));
        // Releasing the stick and jumping must lift the player above 0.2 at once; 3 s later the
        // camera must sit 5 units behind on x, to one decimal place.
        Do("stick Vertical 0", "click JumpButton");
        Assert.True(player.position.y > 0.2f);
        Do("wait 3");
        Assert.Equal(player.position.x - 5, Camera.main.transform.position.x, 1);
        // Each pass puts the player on the first food still found, in the order Apple, Bread,
        // Milk, then waits 0.04 s; First throws if none of the three is found, so the win panel
        // must appear before the food runs out, within 20 passes.
        for (int i = 0; i < 20 && !Shown("WinPanel"); i++)
        {
            player.position = new[] { "Apple", "Bread", "Milk" }.Select(GameObject.Find).First(f => f != null).transform.position;
            Do("wait 0.04");
            Assert.StartsWith("Score: ", Text("ScoreText"));
        }
        // The finished run must score 9 and freeze time.
        Assert.Equal("Score: 9", Text("ScoreText"));
        Assert.Equal(0, Time.timeScale);
        Host.Start();
        ToScene01();
        // Doing nothing for 180 s in scene01 must end in the lose panel.
        Do("wait 180");
        Assert.True(Shown("LosePanel"));
        Assert.Equal("You lose", Text("LoseText"));
    }

    [Fact]
    public void LevelExtrasTurnVanishAndKeepClear()
    {
        ToScene01();
        Do("wait 1");
        // Assert.Equal compares the two sequences in order, so the cheese clones must appear in
        // Engine.Objects in the same order as points 1 to 3.
        List<GameObject> cheeses = Engine.Objects.Where(o => o.name == "Cheese(Clone)").ToList();
        Assert.Equal(new[] { "CheesePoint1", "CheesePoint2", "CheesePoint3" }.Select(p => GameObject.Find(p).transform.position), cheeses.Select(c => c.transform.position));
        // A w below 0.99 means a turn of more than about 16 degrees (2 × acos 0.99) during the
        // first second.
        Assert.True(cheeses[0].transform.rotation.w < 0.99f);
        Assert.True(GameObject.Find("FollowCamera").transform.position.z > -3.4f);
        Color before = Part<Light>("Light").color;
        Vector3 orbit = GameObject.Find("OrbitCamera").transform.eulerAngles;
        Do("stick Horizontal -1", "wait 1.2");
        // Precision 0 rounds both yaw values to whole degrees, so the roundings must differ after
        // the left stick; the light colour must change too.
        Assert.NotEqual(orbit.y, GameObject.Find("OrbitCamera").transform.eulerAngles.y, 0);
        Assert.NotEqual(before, Part<Light>("Light").color);
        Do("stick Horizontal 0");
        // Standing on the third cheese must deactivate it within 0.04 s.
        GameObject.Find("Player").transform.position = cheeses[2].transform.position;
        Do("wait 0.04");
        Assert.False(cheeses[2].activeInHierarchy);
        Host.Start();
        ToLevel1();
        // In Level1 the step sound is expected only while moving: no sound at the start, then Step
        // and no Jump after 3 s of forward stick.
        Assert.Null(Playing("Step") ?? Playing("Jump"));
        Do("stick Vertical 1", "wait 3");
        Assert.True(GameObject.Find("Player").transform.position.z > 0.1f);
        Assert.NotNull(Playing("Step"));
        Assert.Null(Playing("Jump"));
    }

    [Fact]
    public void AdsAndAnalyticsRunInOneSession()
    {
        // The banner sits at the bottom from start-up, and the menu's interstitial must appear
        // between 27.9 and 32.1 s after the start.
        Assert.Equal(AdinCube.Banner.Position.Bottom, AdinCube.Banner.Shown);
        int interstitials = AdinCube.Interstitial.Shown;
        Do("wait 27.9");
        Assert.Equal(interstitials, AdinCube.Interstitial.Shown);
        Do("wait 4.2");
        Assert.Equal(interstitials + 1, AdinCube.Interstitial.Shown);
        // The chooser moves the banner to the top. Assert.Equal compares the whole event list in
        // order, so any extra logged event fails the test; the Flurry stub clears the list only
        // when a session starts.
        Do("click PlayButton", "click NormalButton");
        Assert.Equal(AdinCube.Banner.Position.Top, AdinCube.Banner.Shown);
        Assert.Equal(new[] { "ShowBanner", "Menu", "ShowAds", "ShowBanner", "ChoseLevel" }, Prime31.FlurryAnalytics.Events);
        Assert.Equal("flurry-api-key", Prime31.FlurryAnalytics.Session);
    }
}
