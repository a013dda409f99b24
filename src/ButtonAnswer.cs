/*
 * Handles one answer button of a BlockUI row. A press and release made while the row is enabled
 * and the game is running is checked against the row's answer slot. A correct pick turns the
 * button green and adds a point; a wrong one turns it red and ends the game. In both cases the row
 * is disabled. A row still enabled when the button passes y = -5.9 also ends the game.
 */
using UnityEngine;

public class ButtonAnswer : MonoBehaviour
{
    private BlockUI pBlock;
    private int type;
    private bool down;
    private bool answered;

    public Color colorCorrect = new Color((0f/255), (255f/255),(0f/255));
    public Color colorWrong = new Color((255f/255), (0f/255),(0f/255));
    public Color colorPushed = new Color(0.4f, 0.4f, 0.4f);

    void Start ()
    {
        down=false;
        answered=false;
        this.pBlock = GetComponentInParent<BlockUI>();
        // type must match BlockUI's answer numbering: the object named Bg A1 is slot 1, and any
        // other name is slot 2.
        if(this.gameObject.name=="Bg A1")
        {
            type=1;
        }else{
            type=2;
        }
    }

    void Update ()
    {
        // The miss check fires once per pass, since it disables the row. A row answered on this pass
        // is disabled already, so answered is cleared while it is disabled, for the row's next pass.
        if(!pBlock.getEnabled()){
            answered=false;
        }
        if(transform.position.y<-5.9 && pBlock.getEnabled()){
                pBlock.setEnabled(false);
            if(!answered){
                    GameScene.gameOver=true;
                    return;
            }else{
                answered=false;
            }
        }
    }

    void OnMouseDown()
    {
        if(!GameScene.gameOver && GameScene.gameStart && pBlock.getEnabled()){
            down=true;
            answered=true;
            gameObject.GetComponent<Renderer>().material.color = colorPushed;
        }
    }

    void OnMouseUp()
    {
        // down is set only by a press made while the row was enabled and the game running, so a
        // release cannot score a press that OnMouseDown ignored.
        if(!GameScene.gameOver && GameScene.gameStart && pBlock.getEnabled() && down){
            down=false;

            if(pBlock.getAnswer()==1 && type ==1){
                gameObject.GetComponent<Renderer>().material.color = colorCorrect;
                pBlock.setEnabled(false);
                GameScene.scoreNum++;
                return;
            }else if((pBlock.getAnswer()==2 && type ==2)){
                gameObject.GetComponent<Renderer>().material.color = colorCorrect;
                pBlock.setEnabled(false);
                GameScene.scoreNum++;
                return;
            }else{
                gameObject.GetComponent<Renderer>().material.color = colorWrong;
                pBlock.setEnabled(false);
                GameScene.gameOver=true;
            }

        }
    }
}
