/*
 * Opens a localized two-button confirmation. On confirm it deletes all PlayerPrefs, clears Global
 * and reloads LogoScene.
 */
using UnityEngine;

public class ClearPlayerPrefsButton : MonoBehaviour {
    // Use this for initialization
	void Start () {
	}

    void OnClick() {
        var i18n = LogoView.Inst.i18n;
        LogoMessageWindow_TwoButton.Open(i18n["CLEAR_WINDOW_TITLE"], i18n["CLEAR_WINDOW_MESSAGE"], false,
            () =>
            {
                PlayerPrefs.DeleteAll();
                Global.Clear();
                Application.LoadLevel("LogoScene");
            }, null, i18n["CLEAR_WINDOW_RIGHT_BUTTON"], i18n["CLEAR_WINDOW_LEFT_BUTTON"]);
    }
}
