/*
 * Holds per-level inspector settings: whether the blue, red and yellow dimensions and prime are
 * available, a childSafety flag, and an intensity and a color for reality and for each dimension.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSettings : MonoBehaviour{

	public bool blueDimensionAvailable = true;
	public bool redDimensionAvailable = true;
	public bool yellowDimensionAvailable = true;
	public bool primeAvailable = true;
	public bool childSafety = true;

	public float blueIntensity = 3.0f;
	public float redIntensity = 2.0f;
	public float yellowIntensity = 2.0f;
	public float realityIntensity = 0.5f;

	public Color realityColor = Color.white;
	public Color blueColor = Color.blue;	
	public Color redColor = Color.red;
	public Color yellowColor = Color.yellow;	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
