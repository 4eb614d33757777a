/*
 * On entering the menu state, sets one instant-entry Animator bool and starts MenuController in
 * the matching state: Credits when endCredits is set, StageSelect when the previous game state was
 * not the main menu, otherwise MainMenu.
 */
using UnityEngine;

public class MainMenuEntryState : StateMachineBehaviour {

    public static bool endCredits = false;

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        if (endCredits) {

            animator.SetBool("CreditsInstant", true);
            MenuController.Instance.InitToState( "Credits" );

        }
        else if (GameManager.Instance.PreviousGameState != GameState.MAIN_MENU) {
					
            animator.SetBool("StageSelectInstant", true);
            MenuController.Instance.InitToState( "StageSelect" );

        } else {
            
            animator.SetBool("MainMenuInstant", true);
            MenuController.Instance.InitToState( "MainMenu" );

        }

	}
}
