/*
 * Stage list panel. Start builds one item per stage in the level data and scrolls to the last
 * played stage, and each enable re-evaluates item states and allows a new pick. A pointer-up on an
 * item records it as clicked, saves once, notifies ancestors with StageSelected and fills the
 * level panel for that stage.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class StageSelectPanel : MMPanel
{
    public StageSelectItem stageSelectItemPrefab;
    public List<StageSelectItem> stageSelectItems = new List<StageSelectItem>();
    public ScrollableList scrollableList;
    public LevelSelectPanel levelSelectPanel;
    public GridLayoutGroup grid;

    int stage;
    StageSelectItem selectItem = null;

    protected override void OnEnable()
    {
        // OnEnable runs before Start, so on the first enable the list is still empty; later
        // enables refresh every item.
        selectItem = null;
        foreach (StageSelectItem stageSelectItem in this.stageSelectItems)
        {
            stageSelectItem.Invalidate();
        }
    }

    void Awake()
    {
    }

    // Use this for initialization
    public void Start()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log(LevelData.levels);
        }
        Generate();
    }

    public void Generate()
    {
        // Reset content anchored position
        ScrollRect scroll = this.GetComponentInChildren<ScrollRect>();
        RectTransform content = scroll.content.GetComponent<RectTransform>();
        content.anchoredPosition = new Vector2(0, 0);

        int index = 0;
        foreach (StageXD item in LevelData.levels.StageXD)
        {
            StageSelectItem stageSelectItem = Instantiate(this.stageSelectItemPrefab);
            string path = item.DirectoriesXD.Thumbnail.Dir + item.ThumbnailName;
            // index is passed as the stage number, which StageSelectItem.Invalidate uses to find
            // the previous stage.
            stageSelectItem.Generate(index, item.Name, item.Free, item.Uid, item.AndroidStoreKey, path);
            this.scrollableList.AddItem(stageSelectItem.gameObject);
            this.stageSelectItems.Add(stageSelectItem);
            index++;
        }

        // Check if there is a last working stage
        int i = 0;
        foreach (StageSelectItem stageSelectItem in this.stageSelectItems)
        {
            if (stageSelectItem.UID == GameController.Instance.SaveData.lastPlayedStageUid)
            {
                ScrollToTop(i);
                break;
            }
            i++;
        }
    }

    private void ScrollToTop(int index)
    {
        float cellHeight = this.grid.cellSize.y;
        float spacing = this.grid.spacing.y;

        // y = index*(cell+spacing) - spacing - cell/2. Example: cell 200, spacing 20 and index 3
        // give 660 - 20 - 100 = 540.
        Vector2 newPos = new Vector2(0, index * cellHeight + index * spacing - spacing + cellHeight * 0.5f - cellHeight);
        ScrollRect scroll = this.GetComponentInChildren<ScrollRect>();
        RectTransform scrollContentRectTransform = scroll.content.GetComponent<RectTransform>();
        scrollContentRectTransform.anchoredPosition = newPos;

    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }




    public void OnPointerUp(PointerEventData eventData)
    {
        // Clicks with nothing selected, or on the back button, are ignored.
        if (eventData.selectedObject == null || eventData.selectedObject.name == "StageSelectBackButton")
            return;

        // Only the first pick counts until the panel is enabled again.
        if (this.selectItem != null)
            return;

        this.selectItem = eventData.selectedObject.GetComponent<StageSelectItem>();
        if (this.selectItem == null)
            return;

        // Adding the uid once moves the item from NEW to IN_PROGRESS on its next Invalidate, and
        // the save happens only on the first click.
        if (!GameController.Instance.SaveData.clickedStages.Contains(this.selectItem.UID))
        {
            GameController.Instance.SaveData.clickedStages.Add(this.selectItem.UID);
            GameController.Instance.Save();
        }

        Sounds.Instance.Play(Sounds.Instance.SFXButtonGUI, false);
        this.SendMessageUpwards("StageSelected");
        this.levelSelectPanel.Generate(this.selectItem.Stage);
    }

}
