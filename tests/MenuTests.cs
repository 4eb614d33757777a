/*
 * Exercises the main menu from a fresh save: booting, moving between panels by button and back
 * key, the continue rules, stage and level select states, options persistence and credits. Several
 * tests edit Save in memory after Boot and then reload MainMenu or reopen a panel, since what a
 * panel shows is checked only after it is opened again. Checks meant to show that a setting
 * persists run after a successful Load.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static MenuController.State MenuState { get { return MenuController.Instance.state; } }

    [Fact]
    public void BootCreatesTheSaveAndOpensTheMainMenu()
    {
        // A first boot writes exactly one save file, clears firstRun and picks LOW graphics on the
        // default 960-wide screen, ending on the main panel with New shown and Continue hidden.
        Boot();
        Assert.True(File.Exists(SaveFile));
        Assert.False(Save.firstRun);
        Assert.Equal(GameController.GraphicsQuality.LOW, Save.settings.graphicsQuality);
        Assert.Equal(960, Screen.width);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(MenuController.State.MAIN, MenuState);
        Assert.True(Shown("NewButton"));
        Assert.False(Shown("ContinueButton"));
        Assert.False(Shown("LoadingPanel"));
        Assert.False(Shown("CanvasInit"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void FirstRunOnALargeScreenPicksNormalQuality()
    {
        // On a first run with a 2560x1440 screen, NORMAL quality is chosen (quality level 1) and
        // the resolution is brought down to 1920 wide.
        Screen.SetResolution(2560, 1440, true);
        Boot();
        Assert.Equal(GameController.GraphicsQuality.NORMAL, Save.settings.graphicsQuality);
        Assert.Equal(1920, Screen.width);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void MenuButtonsAndBackButtonsMoveBetweenPanels()
    {
        Boot();
        // Panel changes take time to play out, so each check waits a second before reading the
        // state and which panels are shown.
        Press("StageSelectButton");
        Wait(1);
        Assert.Equal(MenuController.State.STAGE_SELECT, MenuState);
        Assert.False(Shown("MainMenuPanel"));
        Press("StageSelectBackButton");
        Wait(1);
        Assert.Equal(MenuController.State.MAIN, MenuState);
        Assert.False(Shown("StageSelectPanel"));

        Press("OptionsButton");
        Wait(1);
        Assert.Equal(MenuController.State.OPTIONS, MenuState);
        Press("OptionsBackButton");
        Wait(1);
        Assert.False(Shown("OptionsPanel"));

        Press("CreditsButton");
        Wait(1);
        Assert.Equal(MenuController.State.CREDITS, MenuState);
        Press("CreditsBackButton");
        Wait(1);
        Assert.Equal(MenuController.State.MAIN, MenuState);
        Assert.False(Shown("CreditsPanel"));
    }

    [Fact]
    public void BackKeyGoesBackAfterTheCooldownAndLeavesTheAppAtTheRoot()
    {
        Boot();
        Press("StageSelectButton");
        // The back key is ignored right after a panel change, so the first Escape leaves stage
        // select in place. After a one-second wait it returns to MAIN, and at the root it logs
        // moveTaskToBack instead of requesting a quit.
        Commands.Key("escape");
        Assert.Equal(MenuController.State.STAGE_SELECT, MenuState);
        Wait(1);
        Commands.Key("escape");
        Assert.Equal(MenuController.State.MAIN, MenuState);
        Wait(1);
        Commands.Key("escape");
        Assert.Contains(Engine.log, l => l.Contains("moveTaskToBack"));
        Assert.False(Engine.quitRequested);
    }

    [Fact]
    public void ExitAsksBeforeQuitting()
    {
        Boot();
        Press("ExitButton");
        Assert.Equal("Exit the game?", TextOf("DialogTitle"));
        Assert.False(Engine.quitRequested);
        Press("YesButton");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void DecliningExitLeavesNoQuitHandlerOnTheSharedDialog()
    {
        // The exit dialog is shared. After declining Exit and dismissing it with Escape, quitting
        // a level through the same dialog must reach the menu without raising a quit request.
        Boot();
        Press("ExitButton");
        Press("NoButton");
        Press("ExitButton");
        Commands.Key("escape");
        Press("NewButton");
        Wait(4);
        Press("ButtonPause");
        Press("QuitButton");
        Press("YesButton");
        Assert.False(Engine.quitRequested);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void NewLoadsTheFirstLevel()
    {
        Boot();
        Press("NewButton");
        Wait(1);
        Assert.Equal("IOYEM", Save.lastPlayedLevelUid);
        Assert.Equal("Level_1_1", Application.loadedLevelName);
    }

    [Fact]
    public void ContinueLoadsTheFirstUnlockedLevelNotCompleted()
    {
        Boot();
        // With three levels unlocked and the first completed, reloading MainMenu shows Continue
        // instead of New. Continue picks the first unlocked level not yet completed, the second
        // one.
        Save.unlockedLevels.AddRange(new[] { "IOYEM", "KXNBA", "TQWEL" });
        Save.completedLevels.Add("IOYEM");
        Save.lastPlayedLevelUid = "IOYEM";
        Application.LoadLevel("MainMenu");
        Wait(1);
        Assert.False(Shown("NewButton"));
        Press("ContinueButton");
        Wait(1);
        Assert.Equal("KXNBA", Save.lastPlayedLevelUid);
        Assert.Equal("Level_1_2", Application.loadedLevelName);
    }

    [Fact]
    public void ContinueAfterEverythingIsDoneReplaysTheLastLevel()
    {
        Boot();
        // With the only unlocked level also completed and last played, Continue loads that level
        // again.
        Save.unlockedLevels.Add("TQWEL");
        Save.completedLevels.Add("TQWEL");
        Save.lastPlayedLevelUid = "TQWEL";
        Application.LoadLevel("MainMenu");
        Wait(1);
        Press("ContinueButton");
        Wait(1);
        Assert.Equal("Level_2_1", Application.loadedLevelName);
    }

    /// <summary>
    /// Reads a stage item's state by list index; the stage select panel must already be open.
    /// </summary>
    static StageSelectItem.State StageState(int index)
    {
        return Object.FindObjectOfType<StageSelectPanel>().stageSelectItems[index].state;
    }

    [Fact]
    public void StageSelectShowsEachStageStateAndAClickRecordsTheStage()
    {
        Boot();
        // With stage one completed and stage two clicked earlier, the items read COMPLETED,
        // IN_PROGRESS and LOCKED, and the locked one is not clickable.
        Save.completedStages.Add("VYDJT");
        Save.clickedStages.Add("ZLRQM");
        Press("StageSelectButton");
        Wait(1);
        Assert.Equal(StageSelectItem.State.COMPLETED, StageState(0));
        Assert.Equal(StageSelectItem.State.IN_PROGRESS, StageState(1));
        Assert.Equal(StageSelectItem.State.LOCKED, StageState(2));
        Assert.False(Find("StageList item (2)").GetComponent<Button>().interactable);

        // After clearing completions and reopening, stage one is NEW and stage two LOCKED, so the
        // states are recomputed whenever the panel opens.
        Save.completedStages.Clear();
        Press("StageSelectBackButton");
        Wait(1);
        Press("StageSelectButton");
        Wait(1);
        Assert.Equal(StageSelectItem.State.NEW, StageState(0));
        Assert.Equal(StageSelectItem.State.LOCKED, StageState(1));

        // Clicking a stage adds it to clickedStages, still present after Load, and opens level
        // select titled with the stage name.
        Press("StageList");
        Press("StageList item (0)");
        Wait(1);
        Assert.Contains("VYDJT", Save.clickedStages);
        Assert.True(GameController.Instance.Load());
        Assert.Contains("VYDJT", Save.clickedStages);
        Assert.Equal(MenuController.State.LEVEL_SELECT, MenuState);
        Assert.Equal("Shore", TextOf("Title"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LevelSelectShowsNumbersNamesDifficultyAndLocks()
    {
        Boot();
        Save.completedStages.Add("VYDJT");
        Save.unlockedLevels.AddRange(new[] { "TQWEL", "MGHZS" });
        Save.completedLevels.Add("TQWEL");
        Press("StageSelectButton");
        Wait(1);
        Press("StageList item (1)");
        Wait(1);
        LevelSelectItem first = Find("LevelList item (0)").GetComponent<LevelSelectItem>();
        LevelSelectItem second = Find("LevelList item (1)").GetComponent<LevelSelectItem>();
        Assert.Equal("01.", first.levelNumberTextfield.text);
        Assert.Equal("Still Water", first.levelNameTextfield.text);
        // Difficulty icons are white up to the level's rating and black beyond it; here Icon2 is
        // white and Icon3 black.
        Assert.Equal(Color.white, first.difficultyPanel.transform.FindChild("Icon2").GetComponent<Image>().color);
        Assert.Equal(Color.black, first.difficultyPanel.transform.FindChild("Icon3").GetComponent<Image>().color);
        Assert.True(first.panelCompleted.activeSelf);
        Assert.True(second.panelNew.activeSelf);
        Assert.False(second.panelLocked.activeSelf);

        Press("LevelSelectBackButton");
        Wait(1);
        Assert.Equal(MenuController.State.STAGE_SELECT, MenuState);
        Press("StageList item (1)");
        Wait(1);
        Press("LevelList item (1)");
        Wait(1);
        Assert.Equal("Level_2_2", Application.loadedLevelName);
    }

    [Fact]
    public void ThePaidStageStaysLockedUnlessBought()
    {
        Boot();
        // Stage index 5 stays unplayable even with all earlier stages done and its levels
        // unlocked: its first level is locked until the pack id is in purchasedStagePacks.
        // Reopening the stage picks up the purchase.
        Save.completedStages.AddRange(new[] { "VYDJT", "ZLRQM", "ARBLP", "CPMUM", "RIGST" });
        Save.unlockedLevels.AddRange(new[] { "DZKAR", "SOQYI" });
        Press("StageSelectButton");
        Wait(1);
        Assert.Equal(StageSelectItem.State.NEW, StageState(5));
        Press("StageList item (5)");
        Wait(1);
        Assert.False(Find("LevelList item (0)").GetComponent<Button>().interactable);
        Assert.True(Find("LevelList item (0)").GetComponent<LevelSelectItem>().panelLocked.activeSelf);

        Press("LevelSelectBackButton");
        Wait(1);
        Save.purchasedStagePacks.Add("stage_pack_neon");
        Press("StageList item (5)");
        Wait(1);
        Assert.True(Find("LevelList item (0)").GetComponent<Button>().interactable);
    }

    [Fact]
    public void SoundAndGraphicsOptionsAreSavedAndApplied()
    {
        Boot();
        Press("OptionsButton");
        Wait(0.5f);
        Press("SoundEffectsOFFButton");
        Press("SoundMusicOFFButton");
        Press("SoundVibrationOFFButton");
        // OFF sets the SFX and ambience mixer volumes to -80 dB and turns vibration off.
        float volume;
        Sounds.Instance.SFXAudioMixer.audioMixer.GetFloat("VolumeSFX", out volume);
        Assert.Equal(-80f, volume);
        Sounds.Instance.SFXAudioMixer.audioMixer.GetFloat("VolumeAmbience", out volume);
        Assert.Equal(-80f, volume);
        Assert.False(Vibration.enabled);

        // HIGH graphics is quality level 2 and keeps a 1920-wide screen. All four choices are
        // present after Load.
        Press("GraphicsButton");
        Wait(0.5f);
        Assert.True(Find("GraphicsLowButton").GetComponentInChildren<Toggle>().isOn);
        Press("GraphicsHighButton");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(1920, Screen.width);

        Assert.True(GameController.Instance.Load());
        Assert.Equal(GameController.SoundFX.OFF, Save.settings.soundFX);
        Assert.Equal(GameController.SoundBGM.OFF, Save.settings.soundBGM);
        Assert.Equal(GameController.SoundVibration.OFF, Save.settings.soundVibration);
        Assert.Equal(GameController.GraphicsQuality.HIGH, Save.settings.graphicsQuality);

        Press("SoundButton");
        Wait(0.5f);
        // Turning effects back on restores the SFX volume to 0 dB.
        Press("SoundEffectsONButton");
        Sounds.Instance.SFXAudioMixer.audioMixer.GetFloat("VolumeSFX", out volume);
        Assert.Equal(0f, volume);
    }

    [Fact]
    public void LanguageIsSwitchedSavedAndTheTitleRelocalized()
    {
        Boot();
        Press("OptionsButton");
        // The options title is relocalized on each language press, and the German choice is saved
        // as the code de.
        Press("LanguageButton");
        Assert.Equal("Language", TextOf("OptionsTitle"));
        Press("GermanButton");
        Assert.Equal("Sprache", TextOf("OptionsTitle"));
        Assert.True(Find("GermanButton").GetComponentInChildren<Toggle>().isOn);
        Assert.False(Find("EnglishButton").GetComponentInChildren<Toggle>().isOn);
        Assert.True(GameController.Instance.Load());
        Assert.Equal("de", Save.language);
        Press("JapaneseButton");
        Assert.Equal("言語", TextOf("OptionsTitle"));
    }

    [Fact]
    public void DebugPanelUnlocksAndLocksAllLevels()
    {
        Boot();
        Press("OptionsButton");
        // The options debug buttons unlock 12 levels and complete 6 stages. Locking empties both
        // the unlocked and the completed level lists, as seen after Load.
        Press("UnlockAllLevelsButton");
        Assert.Equal(12, Save.unlockedLevels.Count);
        Assert.Equal(6, Save.completedStages.Count);
        Press("LockAllLevelsButton");
        Assert.True(GameController.Instance.Load());
        Assert.Empty(Save.unlockedLevels);
        Assert.Empty(Save.completedLevels);
    }

    [Fact]
    public void CreditsSlideEndsBackOnTheMainMenu()
    {
        Boot();
        Press("CreditsButton");
        // The credits are still running at 6 s and have returned to MAIN by 13 s without errors.
        Wait(6);
        Assert.Equal(MenuController.State.CREDITS, MenuState);
        Wait(7);
        Assert.Equal(MenuController.State.MAIN, MenuState);
        Assert.False(Shown("CreditsPanel"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void EndCreditsLeadToStageSelect()
    {
        Boot();
        // endCredits is a static flag set before MainMenu loads. It opens the credits, is cleared
        // by the end of the run, and the run ends in stage select rather than on the main panel.
        MainMenuEntryState.endCredits = true;
        Application.LoadLevel("MainMenu");
        Wait(1);
        Assert.Equal(MenuController.State.CREDITS, MenuState);
        Wait(13);
        Assert.False(MainMenuEntryState.endCredits);
        Assert.Equal(MenuController.State.STAGE_SELECT, MenuState);
    }
}
