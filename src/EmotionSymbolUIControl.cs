using UnityEngine;

public class EmotionSymbolUIControl : MonoBehaviour
{
    [Tooltip("Close")]
    public UIButton BtnClose;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    public void OnClick_BtnCloseEmotionSymbol()
    {
        // Closing hides the close button's parent object, not this component's object.
        this.BtnClose.transform.parent.gameObject.SetActive(false);
    }
}
