/*
 * Runs one falling row of a two-choice arithmetic quiz. Each row shows a generated question and
 * two candidate answers, and it scrolls downward while the shared GameScene flags say a game is
 * running. Once the row drops below y = -6, it draws a new question, re-enables itself and jumps
 * back above another row, so the rows cycle. Rows named QuestionRow1 to QuestionRow3 start blank
 * and stay unanswerable until their first recycle. ButtonAnswer reads the row's enabled flag and
 * getAnswer, and it disables the row after a click or a miss.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockUI : MonoBehaviour
{
    /// <summary>
    /// Button slot, 1 or 2, that holds the correct answer to the current question; only setQuestion
    /// assigns it.
    /// </summary>
    private int answer;
    /// <summary>
    /// Whether the row accepts answers; setEnabled and the first-start branch in Update keep it in
    /// step with both buttons.
    /// </summary>
    private bool enabled;
    /// <summary>
    /// Guards the one-time enable step in Update, so it runs only on the first frame that
    /// GameScene.gameStart is seen true.
    /// </summary>
    private bool start;

    public Transform q;
    public Transform a1;
    public Transform a2;
    private Button a1_Btn;
    private Button a2_Btn;

    public Sprite plusSP;
    public Sprite minusSP;
    public Sprite divideSP;
    public Sprite multiplySP;
    private Image signImg;

    /// <summary>
    /// This row's place in the recycle chain, read by sendToNextLine; values outside 1..10 behave
    /// like 1.
    /// </summary>
    public int type;

    void Start ()
    {
        Application.targetFrameRate=60;
        start = false;

        float height = Camera.main.orthographicSize * 2.0f;
        float width = height * Screen.width / Screen.height;

        // These lookups need the exact child hierarchy Horizontal/Question/Q_txt and so on; a
        // renamed child makes Find return null, and the chained call then throws.
        q = gameObject.transform.Find("Horizontal").transform.Find("Question").transform.Find("Q_txt");
        a1 = gameObject.transform.Find("Horizontal").transform.Find("Answer_1").transform.Find("Ans_txt_1");
        a2 = gameObject.transform.Find("Horizontal").transform.Find("Answer_2").transform.Find("Ans_txt_2");

        a1_Btn = gameObject.transform.Find("Horizontal").transform.Find("Answer_1").GetComponent<Button>();
        a2_Btn = gameObject.transform.Find("Horizontal").transform.Find("Answer_2").GetComponent<Button>();
        signImg = gameObject.transform.Find("sign").GetComponent<Image>();
        enabled = false;

        // The first three rows show dashes instead of a question; every other row gets a question
        // right away.
        if(this.gameObject.name=="QuestionRow1" ||
            this.gameObject.name=="QuestionRow2" ||
            this.gameObject.name=="QuestionRow3")
        {
            setBlank();
        }else{
            setQuestion();
        }

    }

    void Update ()
    {

        if(GameScene.gameStart && !start){
            start = true;

            // Blank rows have no answer to pick, so their buttons stay off until the row is
            // recycled with a real question.
            if(this.gameObject.name=="QuestionRow1" ||
                this.gameObject.name=="QuestionRow2" ||
                this.gameObject.name=="QuestionRow3")
            {
                enabled=false;
                a1_Btn.enabled = false;
                a2_Btn.enabled = false;
            }else{
                enabled=true;
                a1_Btn.enabled = true;
                a2_Btn.enabled = true;
            }
        }

        if(!GameScene.gameOver && GameScene.gameStart){
            Vector3 downward = new Vector3(0, -1.0f, 0);
            // Moves GameScene.speed world units per second, scaled by the smoothed frame time, so
            // the pace does not depend on frame rate.
            transform.Translate(downward*GameScene.speed *Time.smoothDeltaTime);
        }

        if(transform.position.y<-6){
            setQuestion();
            setEnabled(true);
            sendToNextLine();
        }
    }

    public void sendToNextLine()
    {
        // Stacks this row 1.4 units above its predecessor: type k goes above QuestionRow(k-1), and
        // type 1 wraps to QuestionRow10, so ten rows form a loop. For example, a type 4 row
        // leaving the bottom lands at QuestionRow3's y + 1.4.
        switch (type) {
            case 1:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow10").transform.position.y+1.4f);
                break;
            case 2:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow1").transform.position.y+1.4f);
                break;
            case 3:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow2").transform.position.y+1.4f);
                break;
            case 4:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow3").transform.position.y+1.4f);
                break;
            case 5:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow4").transform.position.y+1.4f);
                break;
            case 6:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow5").transform.position.y+1.4f);
                break;
            case 7:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow6").transform.position.y+1.4f);
                break;
            case 8:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow7").transform.position.y+1.4f);
                break;
            case 9:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow8").transform.position.y+1.4f);
                break;
            case 10:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow9").transform.position.y+1.4f);
                break;
            default:
                transform.position = new Vector2(transform.position.x,GameObject.Find("QuestionRow10").transform.position.y+1.4f);
                break;
        }

        a1_Btn.GetComponent<Image>().color=new Color32(68,140,203,255);
        a2_Btn.GetComponent<Image>().color=new Color32(86,116,185,255);
    }

    public bool getEnabled()
    {
        return enabled;
    }
    /// <summary>
    /// Keeps the row flag and both buttons in step; ButtonAnswer calls this with false after any
    /// click result or a miss, and Update calls it with true on recycle.
    /// </summary>
    public void setEnabled(bool yesNo)
    {
        enabled = yesNo;
        a1_Btn.enabled=yesNo;
        a2_Btn.enabled=yesNo;
    }

    public int getAnswer()
    {
        return answer;
    }

    private void setBlank()
    {
        q.GetComponent<Text>().text = "-";
        a1.GetComponent<Text>().text = "-";
        a2.GetComponent<Text>().text = "-";
    }

    public void setQuestion()
    {
        // Random.Range with int bounds excludes the upper bound, so both operands fall in 1..10
        // and signRange falls in 1..4.
        int num1 = Random.Range(1, 11);
        int num2 = Random.Range(1, 11);

        int signRange = Random.Range(1, 5);
        string sign="+";

        int correctAnswer;
        int wrongAnswer;
        int num1_2;
        int num2_2;

        switch (signRange)
        {
            case 1:
                sign = "+";
                correctAnswer = num1 + num2;
                num1_2 = num1;
                num2_2 = num2;
                signImg.sprite = plusSP;
                break;

            case 2:
                sign = "-";
                // Subtraction can go negative; for example, 2 - 9 gives -7.
                correctAnswer = num1 - num2;
                num1_2 = num1;
                num2_2 = num2;
                signImg.sprite = minusSP;
                break;

            case 3:
                sign = "x";
                correctAnswer = num1 * num2;
                num1_2 = num1;
                num2_2 = num2;
                signImg.sprite = multiplySP;
                break;

            case 4:
                // Division is built backwards from a product, so it always comes out exact: num1 =
                // 3 and num2 = 7 show 21 ÷ 3, with answer 7.
                sign = "÷";
                num1_2 = num1 * num2;
                num2_2 = num1;
                correctAnswer = num2;
                signImg.sprite = divideSP;
                break;

            default:
                sign = "+";
                correctAnswer = num1 + num2;
                num1_2 = num1;
                num2_2 = num2;
                signImg.sprite = plusSP;
                break;
        }

        // The wrong answer differs from the correct one by 1 to 3 in either direction, so the two
        // never match; for 12 it is one of 9, 10, 11, 13, 14 or 15.
        if(Random.Range(1,3)==1){
            wrongAnswer = correctAnswer + Random.Range(1,4);
        }else{
            wrongAnswer = correctAnswer - Random.Range(1,4);
        }

        q.GetComponent<Text>().text = ""+ num1_2 + " "+ sign +" "+ num2_2;
        // Random.Range(1,3) yields 1 or 2, which puts the correct answer in either slot with equal
        // chance; answer records which slot for ButtonAnswer.
        if(Random.Range(1,3)==1){
            a1.GetComponent<Text>().text = ""+ correctAnswer;
            a2.GetComponent<Text>().text = ""+ wrongAnswer;
            answer = 1;
        }else{
            a1.GetComponent<Text>().text = ""+ wrongAnswer;
            a2.GetComponent<Text>().text = ""+ correctAnswer;
            answer=2;
        }
    }
}
