/*
 * Shows the levels of one stage. Generate rebuilds the scrollable list from LevelData, creating
 * one LevelSelectItem per level and unlocking items according to pack purchases and save data.
 * Pressing an item asks GameController to load that level's Uid. The loadingLevel flag then blocks
 * further loads until the panel is enabled again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//メニュー > ステージ選択メニュー
public class LevelSelectPanel : MMPanel
{
    public LevelSelectItem levelSelectItemPrefab;
    public ScrollableList scrollableList;
    public GridLayoutGroup grid;

    int stage;

    public List<LevelSelectItem> levelSelectItems = new List<LevelSelectItem>();

    /// <summary>
    /// Set when a load is requested and cleared in OnEnable, which allows one level load per
    /// showing of the panel.
    /// </summary>
    bool loadingLevel = false;


    public LevelPackPurchaseButton levelPackPurchaseButton;

    public Text title;

    public GameController GCInstance;  //たまにシーン遷移でシングルトンがnullになるので

    //ゲーム開始の処理? 物によってはAwakenでも初期化処理を書く必要があるかもしれない
    public void Start() {
    }

    public void OnEnable() {
        loadingLevel = false;
        if(GCInstance == null) { GCInstance = GameController.Instance; }
    }

    protected override void OnAnimateIn() {

    }

    public void OnDestroy() {
        if(GCInstance != null) { }
    }

    public void OnDisable() {
        if(GCInstance != null) { }
    }

    public void Generate(int stage = 0) {
        levelPackPurchaseButton.gameObject.SetActive(false);
        scrollableList.RemoveAllItems();
        levelSelectItems.Clear();

        this.stage = stage;

        // The content is reset to the top before the list is rebuilt, and moved again once all
        // items are in place.
        GetComponentInChildren<ScrollRect>().content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);

        title.text = LevelData.levels.StageXD[stage].Name;
        int index = 0;
        foreach (LevelXD level in LevelData.levels.StageXD[stage].LevelXD) {
            //  generate single item in list
            LevelSelectItem levelSelectItem = Instantiate(levelSelectItemPrefab);
            string thumbnailPath = LevelData.levels.StageXD[stage].DirectoriesXD.Thumbnail.Dir + level.ThumbnailName;
            // int.Parse throws a FormatException if Difficulty is not a whole number, which stops
            // the rest of the list from being built.
            int diff = int.Parse(level.Difficulty);
            levelSelectItem.Generate(level.Name, diff, thumbnailPath, index, level.Uid);
            scrollableList.AddItem(levelSelectItem.gameObject);
            levelSelectItems.Add(levelSelectItem);
            //ステージが解放されてないなら無料ステージか、購入された場合のみ解放してギミックはロックしておく
            if ((LevelData.levels.StageXD[stage].Free == "false" && GCInstance.SaveData.purchasedStagePacks.Contains(LevelData.levels.StageXD[stage].AndroidStoreKey)) || LevelData.levels.StageXD[stage].Free == "true") {
                // Inside an available pack, a level opens if the save lists it as unlocked. The
                // first level of stage 0 is open regardless of the save.
                if (GameController.Instance.SaveData.unlockedLevels.Contains(level.Uid) || (stage == 0 && index == 0)) {
                    levelSelectItem.Unlock(true);
                }

                // Completed levels get a second Unlock call with the completed flag, applied after
                // the unlocked check above.
                if (GameController.Instance.SaveData.completedLevels.Contains(level.Uid)) {  //クリア済みのステージだった場合
                    levelSelectItem.Unlock(false, true);
                }
            }

            index++;
        }

        //一度位置を変えて再度再生成したときに一番したから初めてしまうので、強制的に一番上からにする
        GetComponentInChildren<ScrollRect>().content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, -1000.0f);
    }

    /// <summary>
    /// Example: with index 2 and spacing 10, the y position is 2*200 + 2*10 - 10 + 100 - 200 = 310.
    /// Item height is fixed at 200 here rather than read from the grid.
    /// </summary>
    private void ScrollToTop( int index ) {
        float yPos = levelSelectItems[index].GetComponent<RectTransform>().rect.position.y;
        float itemHeight = 200;
        float topPadding = grid.spacing.y;

        Debug.Log(yPos);

        Vector2 normalizedPos = new Vector2(0.0f, (index * itemHeight + index*topPadding) - topPadding + itemHeight * 0.5f - itemHeight);

        GetComponentInChildren<ScrollRect>().content.GetComponent<RectTransform>().anchoredPosition = normalizedPos;
    }

    public void OnPointerDown(PointerEventData eventData) {

    }

    public void OnPointerUp(PointerEventData eventData) {
        // The back button shares this handler, so it is filtered out before any load.
        if(eventData.selectedObject.name == "LevelSelectBackButton") return;

        if(loadingLevel) { return; }

        Debug.Log("LOADLEVEL " + eventData.selectedObject);


        // Any other pressed object is taken to be a LevelSelectItem. Without that component,
        // reading Uid below throws.
        LevelSelectItem levelSelectItem = eventData.selectedObject.GetComponent<LevelSelectItem>();

        //ゲームコントローラー
        GameController.Instance.LoadLevel(levelSelectItem.Uid);
        loadingLevel = true;
    }
}
