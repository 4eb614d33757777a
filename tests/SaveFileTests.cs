/*
 * Round-trips the save through GameController.Save and Load, and checks that Load returns false
 * when the file is missing or holds a serialized type it rejects, without disturbing the values
 * already in Save. Every test calls Boot first, so GameController.Instance and Save exist before
 * anything touches them.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveFileTests : GameTest
{
    [Fact]
    public void SaveDataSurvivesARestart()
    {
        Boot();
        Save.unlockedLevels.Add("TQWEL");
        Save.settings.cameraView = GameController.CameraView.View2D;
        Save.language = "de";
        GameController.Instance.Save();

        Assert.True(GameController.Instance.Load());
        Assert.Contains("TQWEL", Save.unlockedLevels);
        Assert.Equal(GameController.CameraView.View2D, Save.settings.cameraView);
        Assert.Equal("de", Save.language);
        // A successful load is expected to leave firstRun false.
        Assert.False(Save.firstRun);
    }

    [Fact]
    public void LoadRefusesATypeOutsideGameData_AndTheNextStartWritesTheSaveAnew()
    {
        Boot();
        Save.language = "de";
        // A Dictionary written with BinaryFormatter is a type Load must refuse; the language set
        // just before has to survive that refusal.
        using (FileStream file = File.Create(SaveFile))
            new BinaryFormatter().Serialize(file, new Dictionary<string, int> { { "x", 1 } });

        Assert.False(GameController.Instance.Load());
        Assert.Equal("de", Save.language);

        File.WriteAllText(SaveFile, "not a save file");
        // Toggling enabled runs the controller's disable and enable cycle over a file of plain
        // text; that start is expected to write a fresh save that Load accepts with no logged
        // errors.
        GameController.Instance.enabled = false;
        GameController.Instance.enabled = true;
        Assert.True(GameController.Instance.Load());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LoadWithoutAFileReportsFalse()
    {
        Boot();
        File.Delete(SaveFile);
        Assert.False(GameController.Instance.Load());
    }
}
