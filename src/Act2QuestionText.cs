/*
 * Builds an arithmetic question on a TextMesh and stores its result in summary, which
 * Act2QnAMechanic shows as the correct answer. The operands and operator are public so that other
 * code can replace them. Update rebuilds both the text and summary every frame from whatever
 * values are current at that moment.
 */
using UnityEngine;

public class Act2QuestionText : MonoBehaviour
{
    public static Act2QuestionText instance = null;
    public int summary;
    public int randomNumberLeft;
    public int randomNumberRight;
    public int randomOperator;
    public int temp;
    public TextMesh text;

    private void Awake()
    {
    	// Set in Awake so the instance exists before any Start or Update of other objects reads
    	// it.
    	instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
    	// Requires a parent with a Renderer. Copying its sorting layer, one order higher, draws
    	// the text above the parent.
    	Transform parent = transform.parent;
        Renderer parentRenderer = parent.GetComponent<Renderer>();
        Renderer rend = GetComponent<Renderer>();
        rend.sortingLayerID = parentRenderer.sortingLayerID;
        rend.sortingOrder = parentRenderer.sortingOrder + 1;
        text = GetComponent<TextMesh>();
        randomNumberLeft = Random.Range(0,10);
    	randomNumberRight = Random.Range(0,10);
    	randomOperator = Random.Range(0,2);

    }

    // Update is called once per frame
    void Update()
    {
    	switch (randomOperator)
    	{
    		case 0 : text.text = string.Format("{0} + {1}", randomNumberLeft, randomNumberRight);
    				summary = randomNumberLeft + randomNumberRight;
    			break;
    		case 1 :
    			// The swap is written back to the fields, so subtraction never goes negative. For
    			// example, 3 - 7 becomes 7 - 3 with summary 4.
    			if (randomNumberLeft < randomNumberRight)
    			{
    				temp = randomNumberRight;
    				randomNumberRight = randomNumberLeft;
    				randomNumberLeft = temp;
    			}
    			text.text = string.Format("{0} - {1}", randomNumberLeft, randomNumberRight);
    				summary = randomNumberLeft - randomNumberRight;
    			break;
            case 2 : text.text = string.Format("{0} * {1}", randomNumberLeft, randomNumberRight);
                    summary = randomNumberLeft * randomNumberRight;
                break;
            case 3 : text.text = string.Format("{0} / {1}", randomNumberLeft, randomNumberRight);
                    // Integer division truncates, so 7 / 2 gives 3.
                    summary = randomNumberLeft / randomNumberRight;
                break;
    	}
    }
}
