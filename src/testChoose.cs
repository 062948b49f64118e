using UnityEngine;

/// <summary>
/// CultivateChooseView.Init fetches this component from the menu root. It holds only a speed value.
/// </summary>
public class testChoose : MonoBehaviour {
    public float speed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    }
}
