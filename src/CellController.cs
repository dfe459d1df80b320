/*
 * Spawns the cell population and holds the parameters each Cell copies from it every 0.3 seconds.
 * Start places populationSize prefabs with random positions and headings and shows the count.
 * Update then overwrites velocity, maxRotation and beta from the sliders every frame, so inspector
 * values for these hold only until the first Update.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
 
public class CellController : MonoBehaviour {

	//Inalizes Cell prefab and parameters
	[Header("Cell PreFab")]
	public Transform cellPrefab;
	public int populationSize;

	[Header("Cell Parameters")]
	public float velocity;
	public float maxRotation;
	public float beta;
	public float cellDetectionRange;

	[Header("Text Visuals")]
	public TextMeshProUGUI PopSize;
	public Slider velocitySlider, rotationSlider, sensitivitySlider;
	public Text currentVelocity, currentRotation, currentSensitivity;

	void Start() {
		// Replaces any inspector-assigned label with the first TextMeshProUGUI the scene search
		// returns.
		PopSize = FindObjectOfType(typeof(TextMeshProUGUI)) as TextMeshProUGUI;

		for (int i = 0; i < populationSize; i++) {
			// The integer Range excludes its max, so coordinates run from -100 to 99 and headings
			// from 0 to 359 degrees.
			Vector2 randomPosition = new Vector2(Random.Range(-100, 100), 
			Random.Range(-100, 100));
			Quaternion randomRotation = Quaternion.Euler(0f, 0f, Random.Range(0, 360));
			Instantiate(cellPrefab, randomPosition, randomRotation);
		}
		PopSize.text = "Population Size: " + populationSize.ToString();
	}

	void Update () {

		//controls velocity, beta and maxRotation in real time using slider UI
		velocity = velocitySlider.value;
		currentVelocity.text = "Velocity: " + velocitySlider.value.ToString();
		maxRotation = rotationSlider.value;
		currentRotation.text = "Rotation: " + rotationSlider.value.ToString();
		beta = sensitivitySlider.value;
		currentSensitivity.text = "Sensitivity: " + sensitivitySlider.value.ToString();
	}
}
