using UnityEngine;

public class ButtonName : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
    /// <summary>
    /// Public and parameterless, so a UI Button's OnClick can target it.
    /// </summary>
    public void FncBtnName(){


    }
}
