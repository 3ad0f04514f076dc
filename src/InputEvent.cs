using UnityEngine;

public class InputEvent : MonoBehaviour {
	
	public UILabel inputLabel;

	public UILabel labelCount;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Mirrors the input text and shows its length; input over 100 characters is not copied, so the
	/// display keeps its last value.
	/// </summary>
	public void OnChange(){
        if (inputLabel.text.Length <= 100) {
            transform.GetComponent<UILabel>().text = inputLabel.text;
            if (labelCount != null) {
                labelCount.text = "已经输入" + inputLabel.text.Length + "字";
            }
        }
	}

}
