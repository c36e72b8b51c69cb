/*
 * Turns trigger hits into damage spread over three health bars, kept in healthValue (0 to 100
 * each) and shown as the fill of the matching health Image. Each hit first picks damageValue from
 * the name of the object that entered, then drains bar 0, and any leftover passes to bar 1 and
 * then bar 2. The sum of all bars is sent to the ship animator as "taptoHealth". Act2GameManager
 * reads healthValue to decide game over and how many stars to save, and reads health[2].fillAmount
 * when the waves end.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * We're using image amount as the "health bar" of the player
 */
public class Act2HealthMechanic : MonoBehaviour
{
    private Act2GameManager gameManager;
    public static Act2HealthMechanic instance;
    public Image[] health;
    public float[] healthValue = new float[] { 100f, 100f, 100f };
    [HideInInspector]
    public float curHealth = 100f;
    private float damageValue = 0;
    private float curDamage;

    private void Awake()
    {
        // Set in Awake so other scripts can already use it in their own Start.
        instance = this;
    }

    void Start()
    {
        gameManager = Act2GameManager.instance;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "Comet")
        {
            // A comet takes half of one bar and plays the damage trigger.
            damageValue = 50f;
            Act2AnimatorManager.instance.taptoSpaceShipAnimator.SetTrigger("taptoDamaged");
            Destroy(coll.gameObject);
        }
        else if (coll.gameObject.name == "Meteor")
        {
            damageValue = 100f;
            // A meteor empties a whole bar and sets the question counter in Act2QnAMechanic back
            // to 0.
            Act2QnAMechanic.instance.count = 0;
            Destroy(coll.gameObject);
        }
        else if (coll.gameObject.name == "MeteorFragment1" || coll.gameObject.name == "MeteorFragment2" || coll.gameObject.name == "MeteorFragment3")
        {
            damageValue = 50f;
            Destroy(coll.gameObject);
        }
        else if (coll.gameObject.name == "Starfall")
        {
            // Starfall does 25 damage but, unlike the other cases, is not destroyed here.
            damageValue = 25f;
        }
        // Damage spills from bar to bar. Example: bar 0 at 30 takes a comet's 50, ending at 0,
        // and the leftover 50 - 30 = 20 takes bar 1 to 80.
        if (healthValue[2] > 0)
        {
            // Holds the bar's value from before the hit, so the amount that bar absorbed can be
            // taken off the damage below.
            curHealth = healthValue[0];
            curDamage = damageValue;
            if (healthValue[0] > 0)
            {
                healthValue[0] = Mathf.Max(healthValue[0] - curDamage, 0f);
            }
            else
            {
                healthValue[0] = 0f;
                curHealth = 0f;
            }
            // Compares against the bar after the hit. With the bar at 80 and damage 50, the bar
            // drops to 30 and damage becomes 50 - 80 = -30, so the check below does not pass it
            // on. When the bar was already empty, curHealth is 0 and the full damage carries over.
            if (damageValue > healthValue[0])
            {
                damageValue = damageValue - curHealth;
            }
            else
            {
                damageValue = 0f;
            }
            health[0].fillAmount = healthValue[0] / 100;
            // Passes damage on only when some is left and this bar is below 1, that is, empty.
            if (damageValue > 0 && healthValue[0] < 1)
            {
                curHealth = healthValue[1];
                curDamage = damageValue;
                if (healthValue[1] > 0)
                {
                    healthValue[1] = Mathf.Max(healthValue[1] - curDamage, 0f);
                }
                else
                {
                    healthValue[1] = 0f;
                    curHealth = 0f;
                }
                if (damageValue > healthValue[1])
                {
                    damageValue -= curHealth;
                }
                else
                {
                    damageValue = 0f;
                }
                health[1].fillAmount = healthValue[1] / 100;
                if (damageValue > 0 && healthValue[1] < 1)
                {
                    curHealth = healthValue[2];
                    curDamage = damageValue;
                    if (healthValue[2] > 0)
                    {
                        healthValue[2] = Mathf.Max(healthValue[2] - curDamage, 0f);
                    }
                    else
                    {
                        healthValue[2] = 0f;
                        curHealth = 0f;
                    }
                    if (damageValue > healthValue[2])
                    {
                        damageValue -= curHealth;
                    }
                    else
                    {
                        damageValue = 0f;
                    }
                    health[2].fillAmount = healthValue[2] / 100;
                }
            }
        }
        // Ranges from 0 to 300. At 0 the last bar is forced empty, which is what waitTimeToFinish
        // in the manager checks for game over.
        float finalHealthValue = healthValue[0] + healthValue[1] + healthValue[2];
        Act2AnimatorManager.instance.taptoSpaceShipAnimator.SetFloat("taptoHealth", finalHealthValue);
        if (finalHealthValue <= 0)
        {
            health[2].fillAmount = 0;
        }
    }
}
