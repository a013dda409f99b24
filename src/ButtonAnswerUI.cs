/*
 * Handles a tap on one of two answer buttons inside a falling question block, either scoring the
 * tap or ending the round. It also ends the round when the block falls off screen unanswered. It
 * reads and writes GameScene's static game flags and score, and asks its BlockUI ancestor which
 * answer is correct.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonAnswerUI : MonoBehaviour {

	public Color colorCorrect = new Color(0f,1f,0f);
	public Color colorWrong = new Color(1f,0f,0f);
	public Color colorPushed = new Color (0.4f,0.4f,0.4f);
	BlockUI pBlock;

	int type;

	bool down;
	bool  answered;

	// Use this for initialization
	void  Start (){
		down = false;
		answered = false;
		// The BlockUI lookup starts at the grandparent and searches upward, so the button must sit
		// at least two levels below the block.
		pBlock = transform.parent.gameObject.transform.parent.GetComponentInParent<BlockUI>();
		// An object named Answer_1 is type 1 and any other name is type 2; the type is compared
		// with the block's answer.
		if(gameObject.name == "Answer_1"){
			type = 1;
		}else{
			type=2;
		}
	}

	// Update is called once per frame
	void  Update (){

		// Tapping an answer disables the block, so only a block still enabled when it drops below
		// -5.9 reaches the game-over step here.
		if (transform.position.y < -5.9 && pBlock.getEnabled()) {
			pBlock.setEnabled (false);
			if(!answered){
				GameScene.gameOver = true;
			}else{
				answered=false;
			}
		}
	}

	void  OnMouseDown (){
	}

	void  OnMouseUp (){
	}

	public void onAnswerBtn(){
		
		// Disabling the block in every branch stops a second tap on the same block from scoring or
		// failing again.
		if(!GameScene.gameOver && GameScene.gameStart && pBlock.getEnabled()){
			if (pBlock.getAnswer () == 1 && type == 1) {
				GetComponent<Image>().color = colorCorrect;
				pBlock.setEnabled (false);
				GameScene.scoreNum++;
				GameScene.instance.scoreText.text = "" + GameScene.scoreNum;
				playAnswerSFX();
			} else if (pBlock.getAnswer () == 2 && type == 2) {
				GetComponent<Image>().color = colorCorrect;
				pBlock.setEnabled (false);
				GameScene.scoreNum++;
				GameScene.instance.scoreText.text = "" + GameScene.scoreNum;
				playAnswerSFX();
			} else {
				GameScene.instance.soundSFX(GameScene.instance.wrongAnsClip);
				GetComponent<Image>().color = colorWrong;
				pBlock.setEnabled (false);
				GameScene.gameOver = true;
				print ("pBlock "+pBlock.q.GetComponent<Text>().text
					+" ans 1 "+pBlock.a1.GetComponent<Text>().text
					+" ans 2 "+pBlock.a2.GetComponent<Text>().text);
				Util.setWrongAnswer(pBlock,pBlock.getAnswer());
				
			}

			Util.unlockAchievements(GameScene.scoreNum,0,false,GameScene.instance.getCurrentLevel());

		}

	}

	/// <summary>
	/// The best-score clip plays only once per round, on the first point above the stored best:
	/// with a best of 10 it plays at 11, and 12 gets the normal clip.
	/// </summary>
	private void playAnswerSFX(){
		if(GameScene.scoreNum > GameScene.bestNum 
			&& !GameScene.instance.isBest){
			GameScene.instance.isBest = true;
			GameScene.instance.soundSFX(GameScene.instance.bestScoreClip);
		}else{
			GameScene.instance.soundSFX(GameScene.instance.correctAnsClip);
		}
	}
}
