/*
 * Result record for LevelData.LevelInfo: matched stage and level, their zero-based indices and the
 * counts.
 */
using UnityEngine;

public class LevelInfoXD  {

    public StageXD stageXD;
    public LevelXD levelXD;
    public int levelNumber;
    public int stageNumber;
    public int totalLevelsInStage;
    public int totalStages;


}
