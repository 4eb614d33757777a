/*
 * Loads the level catalogue from an XML TextAsset into a static LevelsXD tree in Awake, and offers
 * lookups over it. LevelInfo walks stages and levels in document order and returns the first level
 * matching a Uid or scene name, with zero-based stage and level indices and the counts. Both
 * static methods read the static levels field, so they need Awake to have run on some instance
 * first.
 */
using System.ComponentModel.Design;
using System.Linq;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class LevelData : MonoBehaviour {

    #region Singleton Variables
    static LevelData _instance = null;
    /// <summary>
    /// Lazily finds an existing LevelData in the scene; unlike the other singletons, it returns
    /// null if none exists.
    /// </summary>
    public static LevelData Instance {
        get{
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(LevelData)) as LevelData;
            }
            return _instance;
        }
    }
    #endregion

    public TextAsset xmlFile;
    public static LevelsXD levels;

    void Awake() {
        // create xml serializer
        XmlSerializer serializer = new XmlSerializer(typeof(LevelsXD));

        // read without resolving external entities
        XmlTextReader reader = new XmlTextReader(new StringReader(xmlFile.ToString()));
        // A null XmlResolver stops the reader from fetching external DTDs or entities while
        // parsing.
        reader.XmlResolver = null;
        reader.WhitespaceHandling = WhitespaceHandling.Significant;
        reader.Normalization = true;
        
        // deserialize xml file and assign it to levels instance
        levels = serializer.Deserialize(reader) as LevelsXD;
        
        DebugLogAllLevelNames();

    }

    /// <summary>
    /// Level Info
    /// </summary>
    public static LevelInfoXD LevelInfo(string Uid = "", string sceneName = "") {
        int stageNumber = 0;
        int levelNumber = 0;

        foreach (StageXD stageXD in LevelData.levels.StageXD)
        {
            foreach (LevelXD levelXD in stageXD.LevelXD)
            {
                // Check for Uid
                if (!string.IsNullOrEmpty(Uid) && levelXD.Uid == Uid || !string.IsNullOrEmpty(sceneName) && levelXD.SceneName == sceneName)
                {
                    return new LevelInfoXD()
                    {
                        stageXD = stageXD,
                        levelXD = levelXD,
                        stageNumber = stageNumber,
                        levelNumber = levelNumber,
                        totalLevelsInStage = stageXD.LevelXD.Count,
                        totalStages = LevelData.levels.StageXD.Count
                    };

                }
                
                levelNumber++;

            }
            stageNumber++;
            // The level index restarts at zero for each stage, so levelNumber is a position within
            // the stage, not a global count.
            levelNumber = 0;
        }


        return null;
    }

    public static void DebugLogAllLevelNames() {
        int stageNumber = 0;
        int levelNumber = 0;

        string allLevelNames = string.Empty;

        foreach (StageXD stageXD in LevelData.levels.StageXD)
        {
            
            
            foreach (LevelXD levelXD in stageXD.LevelXD)
            {
                

                // Throws if a level has no name attribute, since Name would be null.
                allLevelNames = allLevelNames + levelXD.Name.ToString()  + "\n";

                levelNumber++;
            }
            stageNumber++;
            levelNumber = 0;
        }

        Debug.Log("--Level Names--");
        Debug.Log(allLevelNames);


    }

    
}
