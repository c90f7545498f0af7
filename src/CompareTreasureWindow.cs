/*
 * Shows the names of the current and the offered treasure and waits for a button. Start wires
 * cancel to close the window and confirm to pass the offered treasure to the callback given to
 * OpenByScene; confirming does not close the window by itself.
 */
using System;
using UnityEngine;
using Packet;

/// <summary>
/// The treasure worn beside the one offered; confirming hands the offered one on.
/// </summary>
public class CompareTreasureWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel currentTreasureName;
    [SerializeField]
    private UILabel changedTreasureName;
    [SerializeField]
    private UIButton cancelButton;
    [SerializeField]
    private UIButton confirmButton;

    private Treasure changedTreasure;
    private Action<Treasure> confirmFunc;

    void Start()
    {
        // Start runs only once per component, so the listeners are added once even though
        // OpenByScene activates the object each time.
        EventDelegate.Add(cancelButton.onClick, CloseCompareTreasure);
        EventDelegate.Add(confirmButton.onClick, OnConfirmButtonClickedToDo);
    }

    public void OpenByScene(Transform parent_, Vector3 pos_, Treasure currentTreasure_, Treasure changedTreasure_, Action<Treasure> confirmFunc_)
    {
        gameObject.SetActive(true);
        changedTreasure = changedTreasure_;
        confirmFunc = confirmFunc_;
        currentTreasureName.text = currentTreasure_.detail.name;
        changedTreasureName.text = changedTreasure_.detail.name;
    }

    public void CloseCompareTreasure()
    {
        changedTreasure = null;
        currentTreasureName.text = string.Empty;
        changedTreasureName.text = string.Empty;
        gameObject.SetActive(false);
    }

    void OnConfirmButtonClickedToDo()
    {
        confirmFunc(changedTreasure);
    }
}
