/*
 * One entry in the stage list. Generate stores the stage index and uid, sets the name and loads
 * the thumbnail. Invalidate derives a state from save data, and SetState shows the matching panel
 * and enables or disables the button.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class StageSelectItem : MonoBehaviour
{

    public State state;

    public Text stageNameTextfield;
    public GameObject panelCompleted;
    public StageSelectItemPanelNew panelNew;
    public GameObject panelLocked;
    int stage;
    public GameObject thumbnail;
    Sprite thumbnailSprite;
    string uid;

    public int Stage
    {
        get { return stage; }
    }

    public string UID
    {
        get { return uid; }
    }

    void Start()
    {
    }

    public void Generate(int stage, string stageName, string  free, string uid, string androidStoreKey, string thumbnailName)
    {
        this.stage = stage;
        this.uid = uid;
        this.stageNameTextfield.text = stageName;

        // Loaded from Resources by path; if it is missing, an error is logged and the prefab's
        // sprite stays.
        thumbnailSprite = Resources.Load<Sprite>(thumbnailName);
        if (thumbnailSprite != null)
        {
            this.thumbnail.GetComponent<Image>().sprite = thumbnailSprite;
        }
        else
        {
            Debug.LogError("Sprite not found", this);
        }
    }

    public void SetState(State state)
    {
        // NullState matches no case, so the panels are left as they are, but the state is still
        // stored.
        switch (state)
        {
            case State.LOCKED:
                this.panelLocked.SetActive(true);
                this.GetComponent<Button>().interactable = false;
                this.panelCompleted.SetActive(false);
                this.panelNew.gameObject.SetActive(false);
                break;
            case State.COMPLETED:
                this.panelLocked.SetActive(false);
                this.GetComponent<Button>().interactable = true;
                this.panelCompleted.SetActive(true);
                this.panelNew.gameObject.SetActive(false);
                break;
            case State.NEW:
                this.panelLocked.SetActive(false);
                this.GetComponent<Button>().interactable = true;
                this.panelCompleted.SetActive(false);
                this.panelNew.gameObject.SetActive(true);
                break;
            case State.IN_PROGRESS:
                this.panelLocked.SetActive(false);
                this.GetComponent<Button>().interactable = true;
                this.panelCompleted.SetActive(false);
                this.panelNew.gameObject.SetActive(false);
                break;
        }
        this.state = state;
    }


    public void Invalidate()
    {
        // Checks run in order, so completed wins even over a locked predecessor, and the first
        // stage is never locked.
        if (GameController.Instance.SaveData.completedStages.Contains(this.uid))
        {
            this.SetState(State.COMPLETED);
            return;
        }

        // stage is the item's index in LevelData.levels.StageXD, so the previous entry decides the
        // lock. Example: stage 2 is LOCKED while stage 1 is uncompleted; once stage 1 is completed
        // and stage 2's uid was never clicked, it is NEW.
        if (this.stage > 0 && !GameController.Instance.SaveData.completedStages.Contains(LevelData.levels.StageXD[this.stage - 1].Uid))
        {
            this.SetState(State.LOCKED);
            return;
        }

        if (!GameController.Instance.SaveData.clickedStages.Contains(uid))
        {

            this.SetState(State.NEW);
            return;
        }
        this.SetState(State.IN_PROGRESS);

    }

    public enum State
    {
        /// <summary>
        /// First member, so it is the default value of an unset State.
        /// </summary>
        NullState,
        LOCKED,
        NEW,
        IN_PROGRESS,
        COMPLETED
    }
}
