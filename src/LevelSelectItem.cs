using UnityEngine;

#pragma warning disable 0618

using UnityEngine.UI;


/**
 * Level select item. This is a representation of a level on the level overview page.
 */
public class LevelSelectItem : MonoBehaviour {

	public Text levelNameTextfield;
	public Text levelNumberTextfield;

	public GameObject panelLocked;
	public GameObject panelNew;
	public GameObject panelCompleted;

	public LevelDifficulty difficultyPanel;

	private string uid;
	public string Uid
	{
		get { return uid; }
	}

    #region wut
    public GameObject thumbnail;
	Sprite thumbnailSprite;

	// -------------------------------------------------------------------
	public void Generate ( string levelName, int difficulty, string thumbnailName, int levelNumber, string Uid )
	{
		// Each item starts locked; callers unlock it afterwards according to progress.
		Lock ();

		uid = Uid;

		string number = (  levelNumber + 1 ).ToString ();
		// Checks the zero-based index, so levels 0 to 8 are shown padded as 01 to 09.
		if (levelNumber < 9 )
		{
			number = "0" + number;
		}

		levelNumberTextfield.text = number + ".";
		levelNameTextfield.text = levelName;
		difficultyPanel.SetAmount ( difficulty );
	}
    #endregion

    /*
     * LevelSelected status: These make it easy to set a level's status, depending on whether the player completed the level
     * and whether the level is new to the player.
     */

    public void Lock()
	{
		GetComponent<Button>().interactable = false;
		panelLocked.SetActive ( true );
		panelNew.SetActive ( false );
		panelCompleted.SetActive ( false );
	}


	/// <summary>
	/// If both flags are set, Completed wins. If neither is set, the New and Completed panels keep
	/// their last state.
	/// </summary>
	public void Unlock( bool isNew = false, bool isCompleted = false)
	{
		GetComponent<Button>().interactable = true;
		panelLocked.SetActive ( false );

		if ( isNew )
		{
			panelNew.SetActive ( true );
			panelCompleted.SetActive ( false );
		}
	
		if ( isCompleted )
		{
			panelCompleted.SetActive ( true );
			panelNew.SetActive ( false );
		}
	}
}
