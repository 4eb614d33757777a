using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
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
        Assert.False(Save.firstRun);
    }

    [Fact]
    public void LoadRefusesATypeOutsideGameData()
    {
        Boot();
        using (FileStream file = File.Create(SaveFile))
            new BinaryFormatter().Serialize(file, new Dictionary<string, int> { { "x", 1 } });

        Assert.Throws<SerializationException>(() => GameController.Instance.Load());
    }

    [Fact]
    public void LoadWithoutAFileReportsFalse()
    {
        Boot();
        File.Delete(SaveFile);
        Assert.False(GameController.Instance.Load());
    }
}
