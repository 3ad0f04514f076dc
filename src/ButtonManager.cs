/*
 * Reacts to a click based on the clicked object's name, printing a message for Button1 or Button2;
 * any other name does nothing.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {

	void Start () {
    

    }

	void Update () {
	}

    void OnClick( GameObject  button)
    {
       switch (button.name)
        {
            case "Button1":
                MonoBehaviour.print("button1....button1....button1....button1....");
            break;
            case "Button2":
                MonoBehaviour.print("button2...button2...button2...button2...");
            break;
        }

    }
}
