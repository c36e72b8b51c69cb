/*
 * Runs a three-button quiz that is live only while a GameObject named "Meteor" exists. Each frame
 * it turns correctButton into one true flag among left, right and mid, and writes
 * Act2QuestionText.instance.summary on that button. The other two buttons get random numbers, and
 * a number that equals another slot is rerolled. Each button handler checks its own flag: a
 * correct press counts toward destroying the meteor and rolls a new question, and a wrong press
 * sets wrong. The next Update then starts a two-second lockout that shows panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Act2QnAMechanic : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so code reading it from another object's Awake sees no value yet.
	/// </summary>
	public static Act2QnAMechanic instance;
	public Text answerLeft;
	public Text answerRight;
	public Text answerMid;
	/// <summary>
	/// 0 selects left, 1 selects right and 2 selects mid.
	/// </summary>
	private int correctButton;
	private int randomAnswerLeft;
	private int randomAnswerRight;
	private int randomAnswerMid;
	private bool left;
	private bool right;
	private bool mid;

	/// <summary>
	/// Correct answers against the current meteor; reset to 0 when the meteor is marked destroyed.
	/// </summary>
	[HideInInspector] public int count;
	/// <summary>
	/// Set by a handler on the third correct answer and consumed by the next Update.
	/// </summary>
	[HideInInspector] public bool ancur;
	/// <summary>
	/// Set true on each correct answer; nothing in this class clears it.
	/// </summary>
	[HideInInspector] public bool tembak;
	[HideInInspector] public bool wrong;
	private GameObject obj;
	public Button buttonLeft;
	public Button buttonMid;
	public Button buttonRight;
	public GameObject panel;

    // Start is called before the first frame update
    void Start()
    {
    	instance = this;
    	// Integer Random.Range excludes its maximum, so this yields 0, 1 or 2 and the first
    	// distractors yield 0 to 9.
    	correctButton = Random.Range(0,3);
    	randomAnswerLeft = Random.Range(0,10);
    	randomAnswerRight = Random.Range(0,10);
    	randomAnswerMid = Random.Range(0,10);
    	count = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Lookup is by name, so renaming the meteor to "MeteorDestroyed" below ends the quiz from
        // the next frame on.
        if(GameObject.Find("Meteor") != null)
        {
        	// Buttons stay disabled for the whole lockout, even before the coroutine starts.
        	buttonLeft.interactable = !wrong;
        	buttonMid.interactable = !wrong;
        	buttonRight.interactable = !wrong;
        	// Recomputed every frame, so a reroll of correctButton in a handler takes effect on
        	// the next frame.
        	if (correctButton == 0)
        	{
        		print("left");
        		left = true;
        		right = false;
        		mid = false;
        		
        	}
        	else if (correctButton == 1)
        	{
        		print("right");
        		right = true;
        		left = false;
        		mid = false;
        	}
        	else if (correctButton == 2)
        	{
        		print("mid");
        		mid = true;
        		right = false;
        		left = false;

        	}

        	// Storing summary in the correct slot's field lets the distractor checks below catch a
        	// distractor equal to the right answer.
        	if (right == true)
        	{
        		answerRight.text = Act2QuestionText.instance.summary.ToString();
        		randomAnswerRight = Act2QuestionText.instance.summary;
        	}
        	else
        	{
        		// After a reroll the label keeps its old text until a later frame finds the value
        		// distinct. For example, right 4 and mid 4 with left correct gives right a new
        		// value from 0 to 20.
        		if (randomAnswerRight == randomAnswerLeft || randomAnswerRight == randomAnswerMid )
        		{
        			randomAnswerRight = Random.Range(0,21);
        		}
        		else
	        		answerRight.text = randomAnswerRight.ToString();
        	}

        	if (left == true)
        	{
        		answerLeft.text = Act2QuestionText.instance.summary.ToString();
        		randomAnswerLeft = Act2QuestionText.instance.summary;
        	}
        	else
        	{
        		if (randomAnswerLeft == randomAnswerRight || randomAnswerLeft == randomAnswerMid)
        		{
        			randomAnswerLeft = Random.Range(0,21);
        		}
        		else
	        		answerLeft.text = randomAnswerLeft.ToString();
	        }
	        
        	if (mid == true)
        	{
        		answerMid.text = Act2QuestionText.instance.summary.ToString();
        		randomAnswerMid = Act2QuestionText.instance.summary;
        	}
	        else
        	{
        		if (randomAnswerMid == randomAnswerLeft || randomAnswerMid == randomAnswerRight)
        		{
        			randomAnswerMid = Random.Range(0,21);
        		}
        		else
	        		answerMid.text = randomAnswerMid.ToString();

        	}

        	// Found by tag, then renamed, so Find("Meteor") by name fails from now on while the
        	// tag stays.
        	if (ancur == true)
            {
                obj = GameObject.FindWithTag("Meteor");
                obj.name = "MeteorDestroyed";
                count = 0;
                ancur = false;
            }
            else if (wrong == true && !panel.activeSelf)
            {
                // The coroutine turns panel on immediately, so this check keeps later frames from
                // starting a second lockout.
                StartCoroutine(jammedWarning());
            }
        }
        else
        {
        	// With no meteor, the buttons are disabled and all three labels are cleared.
        	buttonLeft.interactable = false;
        	buttonMid.interactable = false;
        	buttonRight.interactable = false;
        	answerLeft.text = null;
        	answerMid.text = null;
        	answerRight.text = null;
        }

    }

    /// <summary>
    /// Ignores presses during a lockout. For example, the third correct press raises count to 3 and
    /// sets ancur instead of rolling a new question. The right and mid handlers below follow the
    /// same steps with their own flags.
    /// </summary>
    public void ButtonLeft()
	{
		if (wrong == false)
		{
			if (left == true)
			{
				count++;
				tembak = true;
				if (count > 2)
				{
					ancur = true;
				}
				else
				{
					Act2QuestionText.instance.randomNumberLeft = Random.Range(0,21);
					Act2QuestionText.instance.randomNumberRight = Random.Range(0,21);
					// Only 0 or 1 is possible, so new questions use only the + and - cases.
					Act2QuestionText.instance.randomOperator = Random.Range(0,2);
					// Rerolled distractors range over 0 to 20, wider than the 0 to 9 used in
					// Start.
					randomAnswerRight = Random.Range(0,21);
					randomAnswerLeft = Random.Range(0,21);
					randomAnswerMid = Random.Range(0,21);
					correctButton = Random.Range(0,3);
				}

			}
			else if (left == false)
			{
				wrong = true;
			}
		}
	}

	public void ButtonRight()
	{
		if (wrong == false)
		{
			if (right == true)
			{
				count++;
				tembak = true;
				if (count > 2)
				{
					ancur = true;
				}
				else
				{
					Act2QuestionText.instance.randomNumberLeft = Random.Range(0,21);
					Act2QuestionText.instance.randomNumberRight = Random.Range(0,21);
					Act2QuestionText.instance.randomOperator = Random.Range(0,2);
					randomAnswerRight = Random.Range(0,21);
					randomAnswerLeft = Random.Range(0,21);
					randomAnswerMid = Random.Range(0,21);
					correctButton = Random.Range(0,3);
				}

			}
			else if (right == false)
			{
				wrong = true;
			}
		}
	}

	public void ButtonMid()
	{
		if (wrong == false)
		{
			if (mid == true)
			{
				count++;
				tembak = true;
				if (count > 2)
				{
					ancur = true;
				}
				else
				{
					Act2QuestionText.instance.randomNumberLeft = Random.Range(0,21);
					Act2QuestionText.instance.randomNumberRight = Random.Range(0,21);
					Act2QuestionText.instance.randomOperator = Random.Range(0,2);
					randomAnswerRight = Random.Range(0,21);
					randomAnswerLeft = Random.Range(0,21);
					randomAnswerMid = Random.Range(0,21);
					correctButton = Random.Range(0,3);
				}

			}
			else if (mid == false)
			{
				wrong = true;
			}
		}
	}

	/// <summary>
	/// WaitForSeconds runs on scaled time, so the two seconds stretch or stop with Time.timeScale.
	/// Clearing wrong at the end re-enables answering.
	/// </summary>
	IEnumerator jammedWarning()
    {
        buttonLeft.interactable = false;
        buttonMid.interactable = false;
        buttonRight.interactable = false;
        panel.SetActive(true);
        yield return new WaitForSeconds(2);
        buttonLeft.interactable = true;
        buttonMid.interactable = true;
        buttonRight.interactable = true;
        panel.SetActive(false);
        wrong = false;
    }
}
