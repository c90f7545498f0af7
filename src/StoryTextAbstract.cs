using UnityEngine;

/// <summary>
/// Types storyData.text through TeldatiaTypeWriter and calls textEndFunc when typing finishes or is
/// skipped. Subclasses must set storyData and textEndFunc before SetText runs.
/// </summary>
public abstract class StoryTextAbstract : MonoBehaviour
{
    #region 參數
    /// <summary>打字速度</summary>
    const int TYPE_PER_SECOND = 20;

	/// <summary>文字內黑字標籤</summary>
	protected const string TEXT_COLOR_BLACK = "[132426]";
	
	/// <summary>文字內白字標籤</summary>
	const string TEXT_COLOR_WHITE           = "[E8E8E8]";

    /// <summary>對話文字</summary>
    [SerializeField] protected UILabel text;

	/// <summary>打字機</summary>
	TeldatiaTypeWriter writer;

    /// <summary>目前的劇情表資料</summary>
    protected StoryData storyData;

    /// <summary>本段劇情結束後通知</summary>
    protected System.Action textEndFunc;
    #endregion

    #region 公開事件函式
    /// <summary>顯示文字</summary>
    public abstract void ShowText(StoryData storyData, System.Action textEndFunc);
    #endregion

    #region 按鈕系統函式
    /// <summary>停止打字機，顯示完整文字</summary>
	public void TextFF()
	{
        // Ends the line at once and reports the end here instead of waiting for the writer.
        writer.Complete();              // 打字機完成打字
        TextEnd();
	}
	#endregion

	#region 打字機系統函式
    /// <summary>執行文字播放</summary>
	protected void SetText()
	{
        // The writer is added once and reused for every later line.
        if (writer == null) writer = text.gameObject.AddComponent<TeldatiaTypeWriter>();
        string storyText = storyData.text;
        SetTextColor(ref storyText);
        writer.StartWriter(storyText, TYPE_PER_SECOND, TextEnd, false);
        StorySystem.Log("StoryTextAbstract.SetText()：「文字框文字」=" + storyText);
	}

    /// <summary>將內文的顏色替換成Label指定字型的顏色字型</summary>
    void SetTextColor(ref string storyText)
    {
        // The label is set to white so that only the inline tags decide the text colour. Black and
        // white tags are mapped to the label's palette.
        text.color = Color.white;
        storyText = storyText.Replace("[000000]", TEXT_COLOR_BLACK);
        storyText = storyText.Replace("[FFFFFF]", TEXT_COLOR_WHITE);
    }

	/// <summary>結束打字，進入下一步劇情</summary>
	void TextEnd()
	{
        textEndFunc();
        StorySystem.Log("StoryTextAbstract.TextEnd()：對話結束！");
	}
	#endregion

}
