/*
 * Handles the charged laser's hits: each meteor or comet it touches is counted, advances the wave
 * slider, adds score and is destroyed.
 */
using UnityEngine;

public class Act2FullChargeLaserBehaviour : MonoBehaviour {
	
	private Act2QnAMechanic answerScript;

	void Start () {
		 answerScript = Act2QnAMechanic.instance;
	}


	private void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Meteor") {
			Act2GameManager.instance.countDestroyed++;
			// The slider is split into thirds, each filled by that wave's cometPerWave hits; e.g.
			// cometPerWave[0] = 5 adds 0.066 per hit until 0.33 is reached.
			if (Act2GameManager.instance.waves.value<0.33f) {
				Act2GameManager.instance.waves.value += 0.33f/ Act2GameManager.instance.cometPerWave[0];
			}

			else if (Act2GameManager.instance.waves.value <0.66f) {
				Act2GameManager.instance.waves.value += 0.33f/ Act2GameManager.instance.cometPerWave[1];
			}

			else {
				Act2GameManager.instance.waves.value += 0.33f/ Act2GameManager.instance.cometPerWave[2];
			}
			// Meteors add 20 points; the label is rebuilt from the running total.
			Act2GameManager.instance.scoreValue = Act2GameManager.instance.scoreValue + 20;
			Act2GameManager.instance.scoreText.text = ""+Act2GameManager.instance.scoreValue;
			Destroy(other.gameObject);
			
		}
		// A comet takes the same count and wave steps but scores only 2.
		if (other.tag == "Comet") {
			Act2GameManager.instance.countDestroyed++;
			if (Act2GameManager.instance.waves.value<0.33f) {
				Act2GameManager.instance.waves.value += 0.33f/ Act2GameManager.instance.cometPerWave[0];
			}

			else if (Act2GameManager.instance.waves.value <0.66f) {
				Act2GameManager.instance.waves.value += 0.33f/ Act2GameManager.instance.cometPerWave[1];
			}

			else {
				Act2GameManager.instance.waves.value += 0.33f/ Act2GameManager.instance.cometPerWave[2];
			}
			Act2GameManager.instance.scoreValue = Act2GameManager.instance.scoreValue + 2;
			Act2GameManager.instance.scoreText.text = ""+Act2GameManager.instance.scoreValue;
			Destroy(other.gameObject);
		}

	}
}
